/*
 * Picks a starting track from _musicNumber: 1 plays the first source in _track1, 2 the first in
 * _track2, and any other value plays nothing. Each Get method only calls its Set method.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicController : MonoBehaviour
{
    [SerializeField]
    public List<AudioSource> _track1;

    [SerializeField]
    public List<AudioSource> _track2;
    public int _musicNumber;
    void Start()
    {
        if(_musicNumber == 1)
        {
            GetMusic1();
        }
        if(_musicNumber == 2)
        {
            GetMusic2();
        }
    }

    public void SetMusic1()
    {
        _track1[0].Play();
    }

    public void GetMusic1()
    {
        SetMusic1();
    }

    public void SetMusic2()
    {
        _track2[0].Play();
    }

    public void GetMusic2()
    {
        SetMusic2();
    }
}
