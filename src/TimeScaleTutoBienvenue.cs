/*
 * Shows a welcome tutorial panel that freezes the game once the player enters this trigger, and
 * resumes play when E is pressed. Start hides the panel and sets the cursor rotation's _isPlaying
 * flag.
 */
using UnityEngine;

public class TimeScaleTutoBienvenue : MonoBehaviour
{
    public bool _playerTouched;
    public PlayerController _playerController;

    public CursorRotation _cursorRotation;

    public GameObject _CanvasTutoBienvenue;
    private void Start()
    {
        _cursorRotation._isPlaying = true;
        gameObject.SetActive(true);
        _playerTouched = false;
        _CanvasTutoBienvenue.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
        
        // Runs every frame while _playerTouched is set, so the pause is reapplied until E is
        // pressed; Update and input still run at timeScale 0, which lets E resume.
        if (_playerTouched)
        {
            _CanvasTutoBienvenue.SetActive(true);
            Time.timeScale = 0f;
            _playerController._isAlive = false;
            _playerController.GetComponent<Rigidbody2D>().drag = 5000f;
        }

        if (Input.GetKeyDown(KeyCode.E) && _playerTouched)
        {
            _CanvasTutoBienvenue.SetActive(false);
            Time.timeScale = 1f;
            _playerController._isAlive = true;
            _playerController.GetComponent<Rigidbody2D>().drag = 0f;
             // Disabling this object stops Update, so the pause block cannot run again even though
             // _playerTouched stays true.
             gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag=="Player")
        {
            _playerTouched = true;
        }       
    }

    
}
