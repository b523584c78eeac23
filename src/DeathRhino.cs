/*
 * Plays the rhino's death once the _rhino object becomes inactive: Update raises _isDead, and
 * Death shows the death object, plays the Death animation and two particle systems, and starts
 * DestroyThis, which removes this object after 5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class DeathRhino : MonoBehaviour
{
    public GameObject _deathRhino; //mort du rhino
    public GameObject _rhino; //rhino
    public Animator _death;
    public List<ParticleSystem> _particles;
    private bool _isDead;
    private GameObject _screenShake; //objet _screenShake
    public bool _isDeadSound;
    public AudioSource _explosionSound;

    private void Awake()
    {
        _screenShake = GameObject.Find("ScreenShake");
    }
    private void Update()
    {

        if (_rhino.activeInHierarchy == false)
        {
            _isDead = true;
            // _isDeadSound stays true, so the explosion plays only once even though this branch
            // runs on every frame while _rhino is inactive.
            if(_isDeadSound == false)
            {
                _isDeadSound = true;
                _explosionSound.Play();
            }
        }
        Death();
    }

    public void Death()
    {
        if (_isDead == true)
        {
            StartCoroutine("DestroyThis");
            _deathRhino.SetActive(true);
            _death.Play("Death");
            _particles[0].Play(); //particles d'electricité
            _particles[1].Play(); //particles d'etincelle
            _isDead = false;
        }
    }

    public IEnumerator DestroyThis()
    {
        yield return new WaitForSeconds(5);
        Destroy(this.gameObject);
    }


}
