/*
 * Survives scene loads and each frame copies the Sound and SFX PlayerPrefs values into the mixer's
 * Music_Volume and SFX_Volume parameters.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class PlayerPref : MonoBehaviour
{
    public AudioMixer _audioMixer;
    private void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    private void Update()
    {
        // A missing key reads as 0.
        _audioMixer.SetFloat("Music_Volume", PlayerPrefs.GetFloat("Sound"));
        _audioMixer.SetFloat("SFX_Volume", PlayerPrefs.GetFloat("SFX"));
    }
}
