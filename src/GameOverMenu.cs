/*
 * Drives the death, pause and respawn flow. While _isAliveAgain is false, Update plays a random
 * desynchronisation clip and starts WaitForDeath once per death. It then calls Pause every frame
 * to disable the PlayerController, show the pause menu, enable the low-pass filter and set
 * GameIsOver. The replay button calls Reprendre and then Respawn, which resets the score, moves
 * the player to the spawn point and, over about three seconds, replays effects and regenerates the
 * level. The other button resumes and loads the main menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{
    public CursorRotation _cursorRotation;
    public PlayerController _playerController;
    public GameObject _sekhem;

    public bool _deathPlayed = true;
    public bool _isAliveAgain = true;

    public static bool jeuEnPause;

    public GameObject _pauseMenu;
    [Header("Bouton Pause")]
    public Button _rejouerButton;
    public Button _retourMenuButton;

    public AudioLowPassFilter _lowPass;

    /// <summary>
    /// Indices 0 to 3 are used, so the list needs at least four entries.
    /// </summary>
    public List<ParticleSystem> _deathParticles;

    public GameObject _playerAnimator;

    public GameObject _playerSpawn;

    public StartCoroutine _startCoroutine;
    public LevelGenerator _levelGenerator;
    public Score _score;
    public List<BackgroundController> _backgroundController;

    public bool _replay; 

    public bool GameIsOver;

    public AudioSource _resynchronisation;
    public AudioClip[] _resynchronisationClip;

    public AudioSource _desynchronisation;
    public AudioClip[] _desynchronisationClip;

    public bool _desynchronisationBool;

    public AudioSource _respawnExplosion;

    public List<AudioSource> _teleportation; 

    void Start()
    {
        _pauseMenu.SetActive(false);

        _rejouerButton.onClick.AddListener(Rejouer);
        _retourMenuButton.onClick.AddListener(BackMenu);

        GameIsOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isAliveAgain)
        {
            // Latch so the clip and WaitForDeath start once per death even though this block runs
            // every frame; Respawn clears it at its end.
            if(!_desynchronisationBool)
            {
                _desynchronisationBool = true;
                _desynchronisation.clip = _desynchronisationClip[Random.Range(0, _desynchronisationClip.Length)];
                _desynchronisation.Play();
                StartCoroutine("WaitForDeath");
            }

            Pause();
        }

    }

    void Reprendre()
    {
        _cursorRotation._isPlaying = true;
        _playerController._isFallen = false;
        _playerController.enabled = true;
        _isAliveAgain = true;
        _pauseMenu.SetActive(false);
        jeuEnPause = false;
        _lowPass.enabled = false;
        // Cancels a pending WaitForDeath, so resuming within 0.5 s of death skips the Death
        // effects.
        StopCoroutine("WaitForDeath");

        _deathParticles[0].Stop();
        _deathParticles[1].Stop();

        Cursor.visible = false;
    }

    void Pause()
    {
        _cursorRotation._isPlaying = false;

        GameIsOver = true;
        _playerController.enabled = false;
        _pauseMenu.SetActive(true);
        jeuEnPause = true;
        _lowPass.enabled = true;

        Cursor.visible = true;
    }

    void Rejouer()
    {
        // Reprendre sets _isAliveAgain true first, so Update stops calling Pause before Respawn
        // starts.
        Reprendre();
        StartCoroutine("Respawn");
    }

    void BackMenu()
    {
        Reprendre();
        SceneManager.LoadScene("Scene_Main_Menu");
    }

    public void Death()
    {

        _teleportation[0].Play();
        _deathParticles[0].Play();
        _deathParticles[1].Play();
    }

    /// <summary>
    /// Timeline from the replay click: at 0 s the player is moved and the score reset, at 1 s
    /// _replay clears, at 2 s resynchronisation plays, and at 3 s the explosion and level spawn
    /// run.
    /// </summary>
    public IEnumerator Respawn()
    {
        _teleportation[1].Play();

        _replay = true;
        _score._score = 0;
        _isAliveAgain = true;

        GameObject.FindGameObjectWithTag("Player").transform.position = _playerSpawn.transform.position;
        _deathParticles[2].Play();
        _startCoroutine.StartCoroutine("Numbers");
        _deathParticles[0].Stop();
        _deathParticles[1].Stop();
        yield return new WaitForSeconds(1);

        _replay = false;

        _deathParticles[0].Play();
        yield return new WaitForSeconds(1);
        _resynchronisation.clip = _resynchronisationClip[Random.Range(0, _resynchronisationClip.Length)];
        _resynchronisation.Play();

        yield return new WaitForSeconds(1);

        _deathParticles[3].Play();
        _respawnExplosion.Play();
        _playerAnimator.SetActive(true);
        _desynchronisationBool = false;

        // Continues the level from the EndPosition child of _levelGenerator._start; Transform.Find
        // returns null if that child is missing, and reading position then throws.
        _levelGenerator._lastEndPosition = _levelGenerator._start.Find("EndPosition").position;
        _levelGenerator.LevelSpawn();

    }

    public IEnumerator WaitForDeath()
    {
        yield return new WaitForSeconds(0.5f);
        Death();
    }
}
