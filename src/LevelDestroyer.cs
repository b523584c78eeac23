using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelDestroyer : MonoBehaviour
{
    /// <summary>
    /// Scaled seconds, so slow motion stretches the 35 s lifetime.
    /// </summary>
    private float _waitForSecond=35;
    public GameObject _canvasGameOver;

    void Start()
    {
        StartCoroutine("SelfDestroyer");
        // Canvas_GameOver must be active at Start, because Find only sees active objects.
        _canvasGameOver = GameObject.Find("Canvas_GameOver");
    }

    private void Update()
    {
        // Checked each frame, so a replay request removes every spawned level at once.
        if(_canvasGameOver.GetComponent<GameOverMenu>()._replay == true) //si le canvas game over retourne _replay (boolean qui dit si on relance ou on pas)
        {
            Destroy(gameObject); //detruit le level
        }
    }

    IEnumerator SelfDestroyer() //faire une coroutine
    {
        yield return new WaitForSeconds(_waitForSecond);   //le level est en vie au début, attend 35 secondes
        Destroy(this.gameObject); //detruit l'objet level
    }
}
