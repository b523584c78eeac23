/*
 * Writes the default music and SFX volumes to PlayerPrefs every frame during the intro, and loads
 * the Loading_1 scene when E is pressed.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroSkip : MonoBehaviour
{
    public float Sound = -28.0f;
    public float SFX = -15.0f;

    public Loading_1 _loading_1;
    public AudioMixer _audioMixer;
    private void Update()
    {
        PlayerPrefs.SetFloat("Sound", Sound);
        PlayerPrefs.SetFloat("SFX", SFX);
        if (Input.GetKeyDown(KeyCode.E))
        {
            SceneManager.LoadScene("Loading_1");
        }
    }
}
