using System.Collections.Generic;
using UnityEngine;

public class CaisseController : MonoBehaviour
{
    public Caisse _caisse; //permet d'importer le script 'caisse' quand on en aura besoin
    public List<ParticleSystem> _explosion; //faire une array de particles
    private GameObject _caisseAudioSource;
    private bool _caisseAudioBool;

    private void Awake()
    {
        _caisseAudioSource = GameObject.Find("CaisseAudioSource");
    }

    private void Update()
    {
        // _isDestroy stays true, so the flag keeps the explosion and its audio to one play.
        // _explosion needs three entries.
        if(_caisse._isDestroy == true && _caisseAudioBool == false) //si la caisse est detruite 
        {
            _explosion[0].Play(); //joue l'animation de destruction
            _explosion[1].Play();
            _explosion[2].Play();
            if(_caisseAudioBool == false)
            {
                _caisseAudioBool = true;
                _caisseAudioSource.GetComponent<AudioSource>().Play();
            }
        }
    }
}
