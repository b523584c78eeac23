/*
 * Plays a timed opening sequence from Start: after one second a screen shake, explosions, glass
 * particles and sounds, and the sign animation; after another second a camera priority change,
 * alarm material on both neons, the shot light and its particles, and two more sounds; five
 * seconds later the shot particles stop. A Player entering the trigger stops the second sound
 * looping, stops the third and turns the light off. _audio needs three entries, the other lists
 * two.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class SoundsFirstLaunch : MonoBehaviour
{

    public List<AudioSource> _audio;
    public GameObject _neon1;
    public GameObject _neon2;
    public Material _alarmNeon;
    public List<ParticleSystem> _glass;
    public List<AudioSource> _glassAS;
    public FirstScreenShake _screenShake;
    public Cinemachine.CinemachineVirtualCamera _firstCam;
    public List<ParticleSystem> _FirstExplosion;
    public Light _shotLight;
    public Animator _pancarteAnimator;
    public List<ParticleSystem> _shotParticles;

    // Start is called before the first frame update
    void Start()
    {
 
        StartCoroutine("WaitForNextSound");

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            _audio[1].loop = false;
            _audio[2].Stop();
            _shotLight.enabled = false;

        }   
    }

    public IEnumerator WaitForNextSound()
    {
        yield return new WaitForSeconds(1);
        
            _screenShake.CameraShake(0.5f, 0.2f);
            _FirstExplosion[0].Play();
            _FirstExplosion[1].Play();
            _pancarteAnimator.Play("pancarteEplosion");
            _glass[0].Play();
            _glass[1].Play();
            _glassAS[0].Play();
            _glassAS[1].Play();
            _audio[0].Play();

        yield return new WaitForSeconds(1);
        
            // Lowering this camera's priority to 8 lets any live virtual camera with a higher
            // priority take over.
            _firstCam.Priority = 8;
            _neon1.GetComponent<MeshRenderer>().material = _alarmNeon;
            _neon2.GetComponent<MeshRenderer>().material = _alarmNeon;
            _shotLight.enabled = true;
            _shotParticles[0].Play();
            _shotParticles[1].Play();
            _audio[1].Play();
            _audio[2].Play();
            
        yield return new WaitForSeconds(5);
        _shotParticles[0].Stop();
        _shotParticles[1].Stop();
        
        
    }
}
