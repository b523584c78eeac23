/*
 * Each frame casts a ray to the right from this object plus _raycastOffset; on a Ground-tagged hit
 * within _raycastDistance it plays the wall sound, all three climb particle systems and a screen
 * shake, and moves Sekhem up onto the wall.
 */
using System.Collections.Generic;
using UnityEngine;

public class Vector : MonoBehaviour
{
    public Vector3 _raycastOffset;
    public float _raycastDistance;
    public Transform Sekhem;
    public List<ParticleSystem> _climbParticle;

    public ScreenShake _screenShake;
    public AudioSource _wallCollisionSound;
    public bool _wallCollisionBool;

    public GameObject _feqfzq;

   private void Update()
    {
        RaycastHit2D wallCollision = Physics2D.Raycast(transform.position + _raycastOffset, Vector2.right, _raycastDistance);
        if (wallCollision.collider != null)
        {
            if (wallCollision.collider.tag == "Ground" )
            {
                _wallCollisionSound.Play();
                // For example, at (3, 1) Sekhem goes to (3.5, 3), with z set to 0 by the Vector2
                // conversion.
                Sekhem.position = new Vector2(transform.position.x + 0.5f, transform.position.y + 2f);
                _climbParticle[0].Play();
                _climbParticle[1].Play();
                _climbParticle[2].Play();
                _screenShake.CameraShake(1.5f, 0.2f);
            }
        }
    }

   /// <summary>
   /// Draws the same ray in the editor to help tune offset and distance.
   /// </summary>
   private void OnDrawGizmos()
    {
        Gizmos.DrawLine(transform.position + _raycastOffset, (Vector2)(transform.position + _raycastOffset) + Vector2.right * _raycastDistance);
    }
}
