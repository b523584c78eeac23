/*
 * Pauses the game on the second tutorial step panel once the player enters this trigger and
 * resumes when E is pressed. While _playerTouched is set, Update starts a TimeScale coroutine each
 * frame; it marks the controller not alive, waits 0.25 seconds, then shows the panel, sets
 * timeScale to 0 and drag to 10000.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeScaleTutoEtape2 : MonoBehaviour
{
    public bool _playerTouched;
    public bool _playerInCollider;
    public PlayerController _playerController;

    public GameObject _CanvasTutoEtape2;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(true);
        _playerTouched = false;
        _playerInCollider = false;
        _CanvasTutoEtape2.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        if (_playerTouched)
        {
            StartCoroutine(TimeScale());
        }

        if (Input.GetKeyDown(KeyCode.E) && _playerInCollider)
        {
            _CanvasTutoEtape2.SetActive(false);
            Time.timeScale = 1f;
            _playerController._isAlive = true;
            _playerController.GetComponent<Rigidbody2D>().drag = 0f;
            // Clearing this stops Update from starting more TimeScale coroutines.
            _playerTouched = false;
            gameObject.SetActive(false);

        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            _playerTouched = true;
            _playerInCollider = true;
        }
    }

    public IEnumerator TimeScale()
    {
        _playerController._isAlive = false;
        // WaitForSeconds counts scaled time, so a coroutine that reaches this wait after timeScale
        // is 0 never passes it.
        yield return new WaitForSeconds(0.25f);
        _CanvasTutoEtape2.SetActive(true);
        Time.timeScale = 0f;
        _playerController.GetComponent<Rigidbody2D>().drag = 10000f;
    }
}
