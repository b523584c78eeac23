using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cycles three dots. Each appears 0.7 s after the last, then all hide together and a 0.7 s pause
/// follows, so one cycle takes 2.8 s.
/// </summary>
public class DotAnimation : MonoBehaviour
{
    public List<GameObject> _dots; //liste de gameobjects
    public bool _coroutineIsPlaying;
    
    void Start()
    {
        _coroutineIsPlaying = false; //la coroutine fonctionne pas de base
    }
    void Update()
    {
        if (_coroutineIsPlaying == false) //execute la coroutine uniquement si elle ne joue pas deja
        {
            // The coroutine sets the flag before its first yield, during StartCoroutine, so the
            // next Update already sees it true.
            StartCoroutine("WaitForDot");
        }

    }

    public IEnumerator WaitForDot() //coroutine
    {
        _coroutineIsPlaying = true; //la coroutine est executee


        // _dots needs at least three entries.
        _dots[0].SetActive(true);
        yield return new WaitForSeconds(0.7f); //node 0 actif pendant 0.7s
        _dots[1].SetActive(true); //le 0 est toujours actif
        yield return new WaitForSeconds(0.7f);
        _dots[2].SetActive(true);
        yield return new WaitForSeconds(0.7f);
        _dots[0].SetActive(false);
        _dots[1].SetActive(false);
        _dots[2].SetActive(false);
        yield return new WaitForSeconds(0.7f);

        _coroutineIsPlaying = false; //sort de la coroutine
    }

}
