using UnityEngine;

public class Caisse : MonoBehaviour
{
    public GameObject _player;
    public GameObject _screenShake;
    public bool _isDestroy;
    public GameObject _score;
    private GameObject _collisionSound;
    public bool _collisionSoundBool;

    /// <summary>
    /// Name lookups on Awake, so ScreenShake, SEKHEM, TxtScore and Collision must be active in the
    /// scene when a crate spawns.
    /// </summary>
    private void Awake()
    {
        _screenShake = GameObject.Find("ScreenShake");
        _player = GameObject.Find("SEKHEM");
        _score = GameObject.Find("TxtScore");
        _collisionSound = GameObject.Find("Collision");
    }
    void OnTriggerEnter2D(Collider2D other) //si il y a contact avec un objet
    {
        if (other.gameObject.tag == "Player") //si l'objet avec lequel on est en contact est un player
        {
            // The sound plays only on this crate's first player contact.
            if(_collisionSoundBool == false)
            {
                _collisionSoundBool = true;
                _collisionSound.GetComponent<AudioSource>().Play();
            }
            // Restores normal time before the hit effects, clearing any slow motion that was
            // running.
            Time.timeScale = 1;
            // Every contact halves the speed again, so two hits take 20 down to 5.
            _player.GetComponent<PlayerController>()._speed = (_player.GetComponent<PlayerController>()._speed / 2); //Divise la vitesse du player par 2 
            _screenShake.GetComponent<ScreenShake>().CameraShake(1, 0.2f); //lance le screenShake(script qu'on importe, la methode qu'on appelle)
            _score.GetComponent<Score>().HitParticle(); 
        }
        if (other.gameObject.tag == "Lame") //si l'objet avec lequel on est en contact est une lame
        {
            Time.timeScale = 1;
            // Deactivating the crate stops further triggers, so the 100 points below are added
            // once.
            gameObject.SetActive(false); //la caisse se detruit
            _isDestroy = true; //verifie si la caisse a ete detruite
            Debug.Log("destruction caisse/tourelle"); //affiche l'info dans la console
            _score.GetComponent<Score>()._score = _score.GetComponent<Score>()._score + 100; //lance le score
        }
    }

}
