/*
 * When an object tagged "Bullet" enters this trigger, plays two destroy particles, resets
 * Time.timeScale to 1 through Destroy, and deactivates that bullet.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestroyBullet : MonoBehaviour
{
    public Transform PlayerPos;

    public GameObject _bullet;

    public List<ParticleSystem> _bulletDestroyParticle;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            // The list needs at least two entries.
            _bulletDestroyParticle[0].Play();
            _bulletDestroyParticle[1].Play();
            Destroy();
            other.gameObject.SetActive(false);
        }
    }

    public void Destroy()
    {
        Time.timeScale = 1f;
    }
}
