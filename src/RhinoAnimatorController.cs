/*
 * Once the linked ReperagePlayer detects the player, Update sets the animator's _activation bool;
 * Lightning and Shield play the shield sound and particle pairs when called.
 */
using System.Collections.Generic;
using UnityEngine;

public class RhinoAnimatorController : MonoBehaviour
{
    public Vector2 _raycastOffset; //un vecteur2 pour le raycast
    public float _raycastDistance; //la distance du raycast
    public Animator _rhinoController; //lien avec l'animator
    public List<ParticleSystem> _particles;
    public ReperagePlayer _reperagePlayer;
    private GameObject _shieldSound;

    private void Start()
    {
        _shieldSound = GameObject.Find("Shield");
    }
    public void Update()
    {
        if(_reperagePlayer._playerRepere == true)
        {
            _rhinoController.SetBool("_activation", true);
        }
    }

    public void Lightning()
    {

        // Pitch changes at random between 0.9 and 1.1 on each call; _particles needs four entries,
        // 0 and 1 for Shield, 2 and 3 here.
        _shieldSound.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        _shieldSound.GetComponent<AudioSource>().Play();
        _particles[2].Play();
        _particles[3].Play();
    }

    public void Shield()
    {
        _particles[0].Play();
        _particles[1].Play();
    }

}
