using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class DeathZone : MonoBehaviour
{
    private GameObject _gameOverMenu;
    private GameObject _score;
    private GameObject _sekhem;
    private GameObject _coreAnimator;

    private void Awake()
    {
        _gameOverMenu = GameObject.Find("Canvas_GameOver");
        _score = GameObject.Find("TxtScore");
        _sekhem = GameObject.Find("SEKHEM");
        _coreAnimator = GameObject.Find("CoreAnimator");
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player")) //Si le joueur rentre en collision avec la zone de mort
        {
            StartCoroutine("Death"); //Permet au joueur de mourir ET au même tps de remettre les valeurs par défaut
        }
    }

    /// <summary>
    /// Speed and the alive flag drop before the wait so the player stops at once. Drag 1000 pins
    /// the body until it is reset to 0.
    /// </summary>
    public IEnumerator Death()
    {
        _sekhem.GetComponent<PlayerController>()._speed = 0;
        _coreAnimator.GetComponent<Animator>().SetTrigger("_wallCollision");
        _sekhem.GetComponent<PlayerController>()._isAlive = false; //mort du joueur
        _sekhem.GetComponent<Rigidbody2D>().drag = 1000; //bloque les Player dans le PlatFormer
        _gameOverMenu.GetComponent<GameOverMenu>()._isAliveAgain = false; //Player est mort
        // _Iscore is reset at death, before the game over menu sees the player alive again.
        _score.GetComponent<Score>()._Iscore = 0;
        // Scaled time, so under slow motion this wait lasts longer in real seconds.
        yield return new WaitForSeconds(2f); //Joueur mort, attend avant d'executer la suite des actions
        _coreAnimator.SetActive(false);
        _gameOverMenu.GetComponent<GameOverMenu>()._isAliveAgain = true; //Player renait
        _sekhem.GetComponent<Rigidbody2D>().drag = 0; //enleve les cadenas

    }
}
