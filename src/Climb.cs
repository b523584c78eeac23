/*
 * On touching a collider named "ClimbCollider", moves the _sekhem object to the _climbZone's
 * position and logs a message.
 */
using UnityEngine;

public class Climb : MonoBehaviour
{
    public Collider2D _sekhemCollider;

    public GameObject _sekhem;

    public Collider2D _climbZone;

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.name == "ClimbCollider")
        {
        _sekhem.transform.position = _climbZone.transform.position;
        Debug.Log("euké");
        }
    }
}
