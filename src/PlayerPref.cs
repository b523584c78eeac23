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
        PlayerPrefs.GetFloat("Music_Volume");
        PlayerPrefs.GetFloat("SFX_Volume");
    }
}
