/*
 * Resets the linked turret's fired-shot counter to zero whenever a Player-tagged collider enters
 * this trigger.
 */
using UnityEngine;

public class ReinitialisationNbTirs : MonoBehaviour
{
    public Tourelle _tourelle;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            _tourelle._nbBalleTiree = 0;
        }

    }
}
