using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// When ReperagePlayer flags the player, the turret switches to the front camera and muffles the
/// music. It fires one bullet in slow motion after _timeBTWShoot, then restores time, camera and
/// music 0.5 scaled seconds later.
/// </summary>
public class Tourelle : MonoBehaviour
{
    public ReperagePlayer _reperagePlayer;
    public float _nbBalleTiree;
    public float _bulletSpeed = 1f; //v pour vitesse et p pour force
    public float timeScale;
    public bool _detruite;
    public bool canShoot;
    public float _CDShoot;
    public bool _FrontCameraSlowMusic;
    public float _timeBTWShoot; //temps avant que la balle parte
    public Animator _tourelleAnimator;
    public Animator _bulletAnimator;
    public Animator _detonationAnimator;
    public GameObject _bullet;
    public GameObject _detonator;
    public GameObject _tourelle;
    private Transform player;
    public float range;
    private float distToPlay;
    public Transform shootPos;
    private GameObject _cameraController;
    private GameObject _music;
    private GameObject _musicLoop;
    private float _velocityMusic;
    public Collider2D _tourelleCollider;
    public GameObject _FXShot;
    public GameObject _slowMow1;
    public GameObject _slowMow2;
    public bool _slowMow1Played;
    public bool _slowMow2Played;
    public GameObject _playerController;

    private void Awake()
    {
        // Name lookups: each named object must exist and be active when the turret spawns.
        canShoot = true;
        _nbBalleTiree = 0;
        _detruite = false; //tourelle vivante
        _detonator.SetActive(false);
        _cameraController = GameObject.Find("CameraController");
        _FXShot = GameObject.Find("TirTourelle");
        _music = GameObject.Find("Track_1_Intro");
        _musicLoop = GameObject.Find("Track_1_Loop");
        _slowMow1 = GameObject.Find("SlowMow");
        _slowMow2 = GameObject.Find("SlowMow2");
        _playerController = GameObject.Find("SEKHEM");
    }

    private void Update()
    {
        if(_detruite) //si detruite
        {
            // Normal time is forced every frame while destroyed, so a kill during slow motion does
            // not leave the game slowed.
            Time.timeScale = 1;
            _tourelle.SetActive(false);
        }
        if(_reperagePlayer._playerRepere == true)
        {
            _tourelleAnimator.enabled = true; //animation actives de la tourelle
            canShoot = true;
            _cameraController.GetComponent<CameraController>().FrontCamera(); //active la fonction 'FrontCamera'
            _music.GetComponent<AudioLowPassFilter>().enabled = true; //applique le pass filter sur la musique
            _musicLoop.GetComponent<AudioLowPassFilter>().enabled = true;
        }
        // Clearing the flag starts one Shoot for each detection.
        if (_reperagePlayer._playerRepere == true && canShoot == true)
        {
            StartCoroutine(Shoot());
            _reperagePlayer._playerRepere = false;
        }
        // Once the player is dead and the first slow motion sound has played, time and camera are
        // restored after the delay.
        if(_playerController.GetComponent<PlayerController>()._isAlive == false && _slowMow1Played)
        {
            StartCoroutine(TimeFrontCam());
        }
    }

    private void ProjectileShot()
    {
       _bullet.SetActive(true);
    }

    public IEnumerator Shoot()
    {
        if(_slowMow1Played == false)
        {
            _slowMow1.GetComponent<AudioSource>().Play();
            _slowMow1Played = true;
        }
        _cameraController.GetComponent<CameraController>().FrontCamera(); //active la fonction 'FrontCamera'
        _music.GetComponent<AudioLowPassFilter>().enabled = true; //applique le pass filter sur la musique
        _musicLoop.GetComponent<AudioLowPassFilter>().enabled = true;
        _detonator.SetActive(true);
        _detonationAnimator.Play("Detonation");
        // This wait runs before slow motion starts, at the current timeScale.
        yield return new WaitForSeconds(_timeBTWShoot);
        // timeScale comes from the inspector. For example, 0.2 makes 0.5 s of game time last 2.5 s
        // of real time.
        Time.timeScale = timeScale; //slowmotion sur la tourelle
        _detonator.SetActive(false);
        // The counter rises on every run, so only the first run fires until ReinitialisationNbTirs
        // resets it.
        if (_nbBalleTiree < 1) //bloque le nb de tirs
        {
            _FXShot.GetComponent<AudioSource>().Play();
            GameObject _projectile = Instantiate(_bullet, shootPos.position, Quaternion.identity); //instantie la balle ou est le shootPos (transform) avec les rotations originels
            Rigidbody2D _rb = _projectile.GetComponent<Rigidbody2D>(); //recupere le rigibody 2d de la balle
            _rb.velocity = new Vector2(_bulletSpeed, 0); //added floatBulletSpeed pour rendre la vitesse customisable
            _bulletAnimator.Play("Shoot");
        }
        _nbBalleTiree++;
        StartCoroutine(TimeFrontCam());
    }
    public IEnumerator TimeFrontCam()
    {
        // Scaled wait: with timeScale at 0.2 it lasts 2.5 s of real time.
        yield return new WaitForSeconds(0.5f);
        if(_slowMow2Played == false)
        {
            _slowMow2.GetComponent<AudioSource>().Play();
            _slowMow2Played = true;
        }
        Time.timeScale = 1;
        _cameraController.GetComponent<CameraController>().MainCamera();
        _music.GetComponent<AudioLowPassFilter>().enabled = false;
        _musicLoop.GetComponent<AudioLowPassFilter>().enabled = false;
        _reperagePlayer._playerRepere = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A blade or a bullet marks the turret destroyed, and disabling the collider stops further
        // triggers.
        if (other.gameObject.tag == "Lame") //si il y a contact avec un objet avec le tag 'Lame'
        {
            _detruite = true; //definit si tourelle detruite ou non
            _tourelleCollider.enabled = false;
        }
        if (other.gameObject.tag == "Bullet") //si il y a contact avec un objet avec le tag 'Bullet'
        {
            _detruite = true; //definit si tourelle detruite ou non
            _tourelleCollider.enabled = false;
        }
        
    }
}
