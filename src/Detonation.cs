/*
 * Exposes a method that plays the spark particle system when called.
 */
using UnityEngine;

public class Detonation : MonoBehaviour
{
    public ParticleSystem _sparkParticles;

    public void SparkParticles()
    {
        _sparkParticles.Play();
    }
}
