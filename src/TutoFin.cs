/*
 * Ends the tutorial once the player enters this trigger: _sekhem is hidden, the controller is
 * marked not alive with drag 10000, and the portal and teleport particles play; two seconds later
 * they stop and the end panel shows. While _playerInCollider holds, E loads Loading_1, A loads
 * Loading_3 and R reloads Tuto.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutoFin : MonoBehaviour
{
    public bool _playerTouched;
    public bool _playerInCollider;
    public PlayerController _playerController;

    public GameObject _CanvasTutoEtape3;

    public ParticleSystem _portal;
    public ParticleSystem _teleport;

    public GameObject _sekhem;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(true);
        _playerTouched = false;
        _playerInCollider = false;
        _CanvasTutoEtape3.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        // The coroutine clears _playerTouched only after its two-second wait, so a new one starts
        // on every frame until then.
        if (_playerTouched)
        {
            StartCoroutine(TimeScale());
        }


        if (Input.GetKeyDown(KeyCode.E) && _playerInCollider)
        {
            SceneManager.LoadScene("Loading_1");
            // Returning after a load keeps a second key pressed in the same frame from queueing
            // another scene.
            return;
        }

        if (Input.GetKeyDown(KeyCode.A) && _playerInCollider)
        {
            SceneManager.LoadScene("Loading_3");
            return;
        }

        if (Input.GetKeyDown(KeyCode.R) && _playerInCollider)
        {
            SceneManager.LoadScene("Tuto");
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
        _sekhem.SetActive(false);
        _playerController._isAlive = false;
        _portal.Play();
        _teleport.Play();
        _playerController.GetComponent<Rigidbody2D>().drag = 10000f;
        yield return new WaitForSeconds(2);
        _CanvasTutoEtape3.SetActive(true);
        _portal.Stop();
        _teleport.Stop();
        _playerTouched = false;
    }
}
