/*
 * Sends this object back to the last tutorial checkpoint it passed when a hazard reaches it.
 * Entering a Tuto-tagged trigger records that trigger as the checkpoint. Bullets and Rhino
 * collisions (only while the controller's _isAlive is already false), crates and death zones then
 * reactivate the checkpoint, mark the controller not alive, set its body drag to 10000 and
 * teleport this object onto the checkpoint.
 */
using UnityEngine;

public class CheckpointsTuto : MonoBehaviour
{
    public PlayerController _playerController;
    public GameObject _dernierCheckpoints;
    public GameObject _ReperagePlayer;
    public GameObject _ReperagePlayer2;
    public ReperagePlayer _reperagePlayer;
    public ReperagePlayer _reperagePlayer2;
    public Tourelle _tourelle;
    public Tourelle _tourelle2;

    public void OnTriggerEnter2D(Collider2D other)
   {
        if (other.gameObject.tag == "Tuto")
        {
            _dernierCheckpoints = other.gameObject;
        }

        if (other.gameObject.tag == "Bullet" && _playerController._isAlive == false)
        {

            // Bullet hits also stop both turrets and clear both detectors' flags before the reset,
            // then reactivate both detector objects after the teleport.
            _tourelle.canShoot = false;
            _tourelle2.canShoot = false;
            _reperagePlayer._playerRepere = false;
            _reperagePlayer2._playerRepere = false;


            // Stays null until a Tuto trigger has been entered, so every reset branch needs a
            // checkpoint recorded first.
            _dernierCheckpoints.SetActive(true);
            _playerController._isAlive = false;
            // A drag of 10000 all but stops the body where it lands.
            _playerController.GetComponent<Rigidbody2D>().drag = 10000f;
            transform.position = _dernierCheckpoints.transform.position;
            _ReperagePlayer.SetActive(true);
            _ReperagePlayer2.SetActive(true);
        }

        // Crates only reset once the controller's turret invincibility timer has dropped below
        // zero.
        if (other.gameObject.tag == "Caisse" && _playerController._invicibilityTourelle < 0f)
        {
            _dernierCheckpoints.SetActive(true);
            _playerController._isAlive = false;
            _playerController.GetComponent<Rigidbody2D>().drag = 10000f;
            transform.position = _dernierCheckpoints.transform.position;
        }

       if (other.gameObject.tag == "DeathZone")
       {
            _dernierCheckpoints.SetActive(true);
            _playerController._isAlive = false;
            _playerController.GetComponent<Rigidbody2D>().drag = 10000f;
            transform.position = _dernierCheckpoints.transform.position;
        }
   }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Rhino" && _playerController._isAlive == false)
        {
            _dernierCheckpoints.SetActive(true);
            _playerController._isAlive = false;
            _playerController.GetComponent<Rigidbody2D>().drag = 10000f;
            transform.position = _dernierCheckpoints.transform.position;
        }
    }

}
