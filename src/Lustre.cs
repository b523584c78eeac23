/*
 * Plays the "Lamp_Plafond" animation state when an object tagged "Player" enters the trigger.
 */
using UnityEngine;

public class Lustre : MonoBehaviour
{
    [SerializeField]
    public Animator _lustreAnimator;

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Player") 
        {
            _lustreAnimator.Play("Lamp_Plafond");
        }
    }
}
