using UnityEngine;

public class ReperagePlayer : MonoBehaviour
{
    private GameObject _cameraController;
    private GameObject _music;
    

    public bool _playerRepere;

    void Start()
    {
        _playerRepere = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            _playerRepere = true;
            // Deactivating makes detection fire once. Tourelle sets the flag back to false when it
            // starts shooting.
            gameObject.SetActive(false);
        }
    }
}
