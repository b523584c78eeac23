using UnityEngine;

//Permet de changer le timeScale lorsque le joueur touche la tourelle

public class TimeScale : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the Tourelle tag changes time, so other contacts leave the current timeScale.
        if (other.gameObject.tag == "Tourelle") //si il y a contact avec la tourelle
        {
            Time.timeScale = 1; //Permet de remettre le time scale a 1 pour pas que le joueur se retrouve en slowmotion en direction de la lame
        }
    }

}
