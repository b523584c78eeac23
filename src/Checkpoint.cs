/*
 * Moves the PlayerSpawn-tagged object onto this checkpoint whenever a Player-tagged collider
 * enters its trigger, so later spawns happen here.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    Transform _playerSpawn;
    void Awake()
    {
        _playerSpawn = GameObject.FindGameObjectWithTag("PlayerSpawn").transform;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            _playerSpawn.position = transform.position; //changement de position
        }
    }
}
