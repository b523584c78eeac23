using System.Collections.Generic;
using UnityEngine;

public class Glass : MonoBehaviour
{
    public ParticleSystem _glassExplosion;
    private GameObject _screenShake;
    public List<AudioSource> _glassAudioSource;
    public AudioClip _glassClip;
    public bool _glassAsBeenPlayed;

    private void Awake()
    {
        _screenShake = GameObject.Find("ScreenShake");
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player") //si l'objet avec lequel on est en contact est un player
        {
            // Particles and shake run on every player contact. Only the sound is limited to the
            // first.
            _glassExplosion.Play();
            _screenShake.GetComponent<ScreenShake>().CameraShake(0.7f, 0.2f); //lance le screenShake(script qu'on importe, la methode qu'on appelle)
            if(_glassAsBeenPlayed == false)
            {
                // The pitch is set before PlayOneShot so each break sounds different.
                // _glassAudioSource needs at least one entry.
                _glassAudioSource[0].pitch = Random.Range(0.8f, 1.2f); //le son est joué a une hauteur définie au hasard
                _glassAudioSource[0].PlayOneShot(_glassClip); //joue le son de destruction de la vitre une seule fois
                _glassAsBeenPlayed = true;
            }
        }
        
    }
}
