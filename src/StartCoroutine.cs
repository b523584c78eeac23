/*
 * Runs a three-second start sequence. It marks the player not alive and stops its physics body,
 * then activates _3, _2 and _1 with their animators for one second each. The player object moves
 * to _playerSpawn when _1 is activated. After the last second the player is marked alive and
 * physics resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartCoroutine : MonoBehaviour
{
    
    public GameObject _3;

    public Animator _animation3;

    public GameObject _2;

    public Animator _animation2;

    public GameObject _1;

    public Animator _animation1;

    public PlayerController _playerController;

    public GameObject _sekhem;

    public GameObject _playerSpawn;

    public Rigidbody2D _sekhemBody;

    public Score _score;

    public CursorRotation _cursorRotation;
    void Start()
    {    
        StartCoroutine("Numbers");
    }

    public IEnumerator Numbers()
    {
        // Set true at the start; this coroutine never clears it.
        _cursorRotation._isPlaying = true;
        _playerController._isAlive = false;
        // With simulation off the body takes no part in physics while it waits and is
        // repositioned.
        _sekhemBody.simulated = false;
        _3.SetActive(true);
        _animation3.enabled = true;
        yield return new WaitForSeconds(1f);
        _3.SetActive(false);
        _animation3.enabled = false;
        _2.SetActive(true);
        _animation2.enabled = true;
        yield return new WaitForSeconds(1f);
        _2.SetActive(false);
        _animation2.enabled = false;
        _1.SetActive(true);
        _animation1.enabled = true;
        _sekhem.transform.position = _playerSpawn.transform.position;
        yield return new WaitForSeconds(1f);
        // _isAlive turns true in the same frame simulation resumes, so PlayerController's Update
        // begins moving the player straight away.
        _playerController._isAlive = true;
        _1.SetActive(false);
        _sekhemBody.simulated = true;
        _animation1.enabled = false;
    }
}
