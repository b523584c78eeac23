/*
 * Effect hooks with no parameters: one plays the explode particle, and two play their sounds at a
 * random pitch between 0.9 and 1.1 so repeats vary slightly.
 */
using UnityEngine;

public class RadarParticle : MonoBehaviour
{
    public ParticleSystem _radarExplode;

    public AudioSource _RadarSound;
    public AudioSource _RadarSoundBack;
    public void RadarParticleExplode()
    {
        _radarExplode.Play();
    }    

    public void RadarSoundController()
    {
        _RadarSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
        _RadarSound.Play();
    }
    public void RadarSoundControllerBack()
    {
        _RadarSoundBack.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
        _RadarSoundBack.Play();
    }
}
