/*
 * Plays the turret's death once the _tourelle object becomes inactive. Update raises _isDead and,
 * guarded by _isDeadSound, starts FXController just once, which plays two sounds 0.25 seconds
 * apart. Death then shows the death object, plays one of two particle sets, and starts
 * DestroyThis, which removes this object after 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class DeathTourelle : MonoBehaviour
{
    public GameObject _deathTourelle; //mort de la tourelle
    public GameObject _tourelle; //tourelle
    public List<ParticleSystem> _particles;
    private bool _isDead;
    private GameObject _screenShake; //objet _screenShake
    private GameObject _aniamtorController;
    public List<AudioSource> _TourelleDeathFX;
    public bool _isDeadSound;

    private void Awake()
    {
        _screenShake = GameObject.Find("ScreenShake");
        // Death reads this object's AnimatorController on each call, so an object named SEKHEM
        // must exist when the scene awakes.
        _aniamtorController = GameObject.Find("SEKHEM");
    }
    private void Update()
    {

        if (_tourelle.activeInHierarchy == false)
        {
            _isDead = true;
            if(_isDeadSound == false)
            {
                StartCoroutine("FXController");
                _isDeadSound = true;
            }
        }
        Death();
    }

    public void Death()
    {
        // The heavy-attack flag is read at the moment of death, so _particles needs seven entries:
        // 0 to 3 for a heavy attack, 4 to 6 otherwise.
        if (_isDead == true && _aniamtorController.GetComponent<AnimatorController>()._isHeavyAttacking == true)
        {
            StartCoroutine("DestroyThis");
            _deathTourelle.SetActive(true);
            _particles[0].Play();
            _particles[1].Play();
            _particles[2].Play();
            _particles[3].Play();
            _isDead = false;
        }
        else if (_isDead == true && _aniamtorController.GetComponent<AnimatorController>()._isHeavyAttacking == false)
        {
            StartCoroutine("DestroyThis");
            _deathTourelle.SetActive(true);
            _particles[4].Play();
            _particles[5].Play();
            _particles[6].Play();
            _isDead = false;
        }
    }

    public IEnumerator DestroyThis()
    {
        yield return new WaitForSeconds(2);
        Destroy(this.gameObject);
    }

    public IEnumerator FXController()
    {
        _TourelleDeathFX[0].Play();
        yield return new WaitForSeconds(0.25f);
        _TourelleDeathFX[1].Play();
    }
}
