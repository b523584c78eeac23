/*
 * While _paradeBullet._paradeAsBeenPlayed is true, a new ParadeSoundTimer coroutine starts every
 * frame, and each one clears the flag after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundTimer : MonoBehaviour
{
    public ParadeBullet _paradeBullet;
    private void Update()
    {
        if (_paradeBullet._paradeAsBeenPlayed)
        {
            StartCoroutine("ParadeSoundTimer");
        }
    }

    public IEnumerator ParadeSoundTimer()
    {
        yield return new WaitForSeconds (1);
        _paradeBullet._paradeAsBeenPlayed = false;
    }
}
