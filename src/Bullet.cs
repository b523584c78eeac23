using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float dieTime; //temps avant destruction de la balle
    public ParticleSystem _particles;
    private GameObject _tourelle;

    private void Start()
    {
        _particles.Play();
        StartCoroutine(CountToDie()); //appel la coroutine a l'aparition de la balle (fait une foi)
        _tourelle = GameObject.Find("Tourelle");
    }
    /// <summary>
    /// Objects tagged Lame, Player and Reperage let the bullet pass. Tourelle and anything else
    /// destroy it.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Tourelle") //si la balle touche la tourelle
        {
            other.gameObject.SetActive(false); //met la tourelle en inactive
            Destroy(gameObject); //detruit la balle
        }
        if (other.gameObject.tag != "Tourelle" && other.gameObject.tag != "Lame" && other.gameObject.tag != "Player" && other.gameObject.tag != "Reperage") //si la bale touche n'importe quoi d'autre
        {
            Destroy(gameObject); //détruit la balle
        }
    }

    IEnumerator CountToDie() //coroutine
    {
        // Scaled time, so slow motion stretches the bullet's life in real seconds.
        yield return new WaitForSeconds(dieTime);  //attend un nombre de seconde/frame d'ou la balle est executé 
        Destroy(this.gameObject);
    }
}
