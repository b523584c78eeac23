/*
 * Handles an object tagged "Bullet" entering this trigger. Parade resets Time.timeScale, plays
 * three particles, plays _paradeClip the first time only and spawns a new bullet at PlayerPos with
 * a horizontal velocity; the touching bullet is destroyed. Once _balleParee is set, Update forces
 * the time scale to 1 every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ParadeBullet : MonoBehaviour
{
    public Transform PlayerPos;
    
    public GameObject _bullet;

    public List<ParticleSystem> _particles;

    public float _bulletSpeed;

    public bool _balleParee;

    public List<AudioSource> _audioSourcePlayer;

    public AudioClip _paradeClip;

    /// <summary>
    /// Set after the first clip plays; while true, later calls skip the clip.
    /// </summary>
    public bool _paradeAsBeenPlayed;

    void Start()
    {
        _balleParee = false;
    }

    void Update()
    {
        if(_balleParee == true)
        {
            Time.timeScale = 1f;
        }
    }

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.gameObject.tag == "Bullet")
        {
            Parade();
            Destroy(other.gameObject);
        }
    }

    public void Parade()
    {
        Time.timeScale = 1f;
        _particles[0].Play();
        _balleParee = true;
        _particles[1].Play();
        _balleParee = true;
        _particles[2].Play();
        _balleParee = true;
        if(_paradeAsBeenPlayed == false)
        {
           _audioSourcePlayer[0].PlayOneShot(_paradeClip);
           _paradeAsBeenPlayed = true;
        }

        // The _bullet prefab needs a Rigidbody2D, since its velocity is set directly.
        GameObject BulletClone = Instantiate(_bullet, PlayerPos.position, Quaternion.identity);
        Rigidbody2D cloneRb = BulletClone.GetComponent<Rigidbody2D>();
        // Scaled by the frame time, e.g. _bulletSpeed 600 with a deltaTime of 1/60 gives 10 units
        // per second.
        cloneRb.velocity = new Vector2(_bulletSpeed * Time.deltaTime, 0);
    }
}
