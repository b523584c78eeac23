/*
 * Runs the main menu scene. It wires buttons that switch between the main, options and credits
 * panels or load the tutorial and game loading scenes. Start restores the volume sliders, builds a
 * deduplicated list of screen sizes and selects the current one; SetResolution later indexes that
 * same list. OnMusicChange and OnSfxChange push slider values into the AudioMixer and save them in
 * PlayerPrefs. Every left click plays a click sound at a random pitch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Linq;
using TMPro;

public class MainMenu : MonoBehaviour
{
    [Header("Main Menu")]
    public Button _startButton, _optionButton, _exitButton, _tutoButton, _creditButton;
    
    [Header("Menu Options")]
    public Button _retourButton;
    public Button _retourCredit;
    public Button _buttonParametre;
    public Button _buttonCommandes;
    public Color _colorGrey, _colorNormal;

    public TMP_Dropdown _resolutionDropdown;
    /// <summary>
    /// Distinct width and height pairs built in Start; dropdown option i maps to resolutions[i].
    /// </summary>
    Resolution[] resolutions;

    [Header("Panel Menu Option")]
    public GameObject _parametres; // panel parametre d'options
    public GameObject _commandes;// Panel de commandes d'options
    public bool CheckPannelCommande;
    public bool openMenuOption;
    public GameObject _imageOption;

    [Header("Container")]
    public GameObject _mainMenu;
    public GameObject _optionMenu;
    public GameObject _creditsMenu;

    [Header("Audio")]
    public AudioMixer _audioMixer;
    public Slider _sliderMusic;
    public Slider _sliderSFX;

    public AudioSource _click_Mouse,_sliderSfxTest;

    public CursorRotation _cursorRotation;

    // Start is called before the first frame update
    void Start()
    {
        // Lets CursorRotation run its looping cursor animation while in the menu.
        _cursorRotation._isPlaying = false;

        _mainMenu.SetActive(true);
        _optionMenu.SetActive(false);
        _imageOption.SetActive(false);
        _creditsMenu.SetActive(false);

        _startButton.onClick.AddListener(StartGame);
        _optionButton.onClick.AddListener(OpenMenuOption);
        _exitButton.onClick.AddListener(ExitGame);
        _retourButton.onClick.AddListener(QuitOptionMenu);
        _tutoButton.onClick.AddListener(OpenTuto);
        _creditButton.onClick.AddListener(CreditAffichage);
        _retourCredit.onClick.AddListener(QuitCreditAffichage);

        Cursor.visible = true;



        // Saved values are applied first and then replaced by the mixer's current values below, so
        // the sliders end up showing the mixer levels. PlayerPrefs.GetFloat returns 0 for a
        // missing key.
        _sliderMusic.value = PlayerPrefs.GetFloat("Sound");
        _sliderSFX.value = PlayerPrefs.GetFloat("SFX");

        float _musicLevel;
        _audioMixer.GetFloat("Music_Volume", out _musicLevel);
        _sliderMusic.value = _musicLevel;

        float _sfxLevel;
        _audioMixer.GetFloat("SFX_Volume", out _sfxLevel);
        _sliderSFX.value = _sfxLevel;


        _buttonParametre.onClick.AddListener(AfficheParametre);
        _buttonCommandes.onClick.AddListener(AfficheCommandes);


        // Only width and height are copied, dropping the refresh rate, so Distinct merges modes
        // that differ only in refresh rate; for example, 1920x1080 at 60 Hz and at 144 Hz become
        // one option.
        resolutions = Screen.resolutions.Select(resolution => new Resolution { width = resolution.width, height = resolution.height }).Distinct().ToArray();
        _resolutionDropdown.ClearOptions();

        List<string> options = new List<string>();

        // Stays 0 when the current screen size is not in the list, so the first option is shown.
        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(option);

            if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
            {
                currentResolutionIndex = i;
            }
        }

        _resolutionDropdown.AddOptions(options);
        _resolutionDropdown.value = currentResolutionIndex;
        _resolutionDropdown.RefreshShownValue();
        // Fullscreen is forced each time the menu starts.
        Screen.fullScreen = true;
    }

    void StartGame()
    {
        SceneManager.LoadScene("Loading_3");
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            _click_Mouse.Play();
            // A random pitch between 0.8 and 1.3 varies repeated clicks.
            _click_Mouse.pitch = Random.Range(0.8f, 1.3f);
        }
    }

    // -------------- SON  -------------------
    public void OnMusicChange(float value)
    {
        _audioMixer.SetFloat("Music_Volume", value);
        PlayerPrefs.SetFloat("Sound", value);
        Debug.Log(value);
    }
    public void OnSfxChange(float value)
    {
        _audioMixer.SetFloat("SFX_Volume", value);
        // The test sound plays only with the options panel open. Start hides that panel before
        // setting the sliders, so if setting them there calls this method, no test sound plays.
        if (_optionMenu.activeInHierarchy)
        {
            _sliderSfxTest.Play();
        }
        PlayerPrefs.SetFloat("SFX", value);
        Debug.Log(value);


    }

    void OpenMenuOption()
    {
            
            openMenuOption = true;
            _mainMenu.SetActive(false);
            _imageOption.SetActive(true);
            _optionMenu.SetActive(true);
            _commandes.SetActive(false);
            _commandes.GetComponent<Image>().color = _colorGrey;
            _buttonCommandes.GetComponent<Image>().color = _colorGrey;
    }

    void QuitOptionMenu()
    {

        _mainMenu.SetActive(true);
        _imageOption.SetActive(false);
        _optionMenu.SetActive(false);
        CheckPannelCommande = true;

        // CheckPannelCommande is set just above, so this test depends only on openMenuOption,
        // which is true once the options menu has been opened; the Parametres tab is then shown
        // and highlighted again.
        if (CheckPannelCommande && openMenuOption == true)
        {
            _parametres.SetActive(true);
            _parametres.GetComponent<Image>().color = _colorNormal;
            _buttonParametre.GetComponent<Image>().color = _colorNormal;
        }

    }


    void ExitGame()
    {
        Debug.Log("Quitter le jeu");
        Application.Quit();
    }

    public void OpenTuto()
    {
        _tutoButton.Select();
        SceneManager.LoadScene("Loading_2");
    }

    void AfficheParametre()
    {
        _parametres.SetActive(true);
        _commandes.SetActive(false);

        _commandes.GetComponent<Image>().color = _colorGrey;
        _buttonCommandes.GetComponent<Image>().color = _colorGrey;
        _parametres.GetComponent<Image>().color = _colorNormal;
        _buttonParametre.GetComponent<Image>().color = _colorNormal;
    }

    void AfficheCommandes()
    {
        _parametres.SetActive(false);
        _commandes.SetActive(true);

        _commandes.GetComponent<Image>().color = _colorNormal;
        _buttonCommandes.GetComponent<Image>().color = _colorNormal;
        _parametres.GetComponent<Image>().color = _colorGrey;
        _buttonParametre.GetComponent<Image>().color = _colorGrey;
    }

    public void SetFullScreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
    }

    public void SetResolution(int resolutionIndex)
    {
        // The index comes from the dropdown, matching the order of resolutions; the current
        // fullscreen mode is kept.
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    private void CreditAffichage()
    {
        _mainMenu.SetActive(false);
        _creditsMenu.SetActive(true);
    }

    private void QuitCreditAffichage()
    {
        _mainMenu.SetActive(true);
        _creditsMenu.SetActive(false);
    }
}
