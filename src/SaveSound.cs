/*
 * On the first Start in a run, sets the Slider_Musique slider to -28 when it exists and
 * timeSoundChange is not positive, then keeps this object across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveSound : MonoBehaviour
{
    /// <summary>
    /// Static, so once the first instance sets it, every later instance skips both the slider reset
    /// and DontDestroyOnLoad.
    /// </summary>
    public static bool SoundChange;

    GameObject VolumeSliderMusic;
    GameObject VolumeSliderSFX;
    public int timeSoundChange;

    // Start is called before the first frame update
    void Start()
    {

        if (GameObject.Find("Slider_Musique") != null)
        {
            VolumeSliderMusic = GameObject.Find("Slider_Musique");
        }

        if (SoundChange == false && timeSoundChange <= 0 && VolumeSliderMusic != null)
        {
            Debug.Log("azerty");
            VolumeSliderMusic.GetComponent<UnityEngine.UI.Slider>().value = -28;
            
                // Once set to 50, the slider reset no longer runs for this instance.
                timeSoundChange = 50;
        }
        if(SoundChange == false) { SoundChange = true; DontDestroyOnLoad(this.gameObject); }
    }

    // Update is called once per frame
    void Update()
    {
    }


}
