/*
 * Warns of objects tagged "Tourelle" and "Rhino" found by a downward raycast from this body's
 * position plus _raycastOffset. Each frame it casts twice with identical parameters and checks one
 * result for each tag. A newly detected object is remembered, starts a delayed warning sound and
 * makes its animator play "RadarTourelle". The remembered object's distance minus 35 is truncated
 * to an int. At or below 0, or when the player is dead, the matching animator plays
 * "RadarTourelleBack".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;
using static UnityEngine.Rendering.DebugUI;

public class Radar : MonoBehaviour
{
    public PlayerController _playerController;
    Vector2 origin;

    public Vector2 _raycastOffset;

    public float _raycastDistance;
    
    /// <summary>
    /// Distance minus 35, truncated toward zero, e.g. 40.7 gives 5 and 35.4 gives 0, which triggers
    /// the back animation.
    /// </summary>
    float distanceBTWTourelleF;

    int distanceBTWTourelle;

    float distanceBTWRhinoF;

    int distanceBTWRhino;

    /// <summary>
    /// Last detected object of each kind; only a different object starts the warning coroutine, so
    /// one object does not retrigger it every frame.
    /// </summary>
    Transform Tourelle;

    Transform Rhino;

    public GameObject _RadarTourelle;

    public GameObject _RadarRhino;

    public Animator _tourelleAnimator;

    public Animator _rhinoAnimator;

    public AudioSource _inComingFire;
    
    public AudioSource _inComingRhino;

    public AudioClip[] _clipsTourelle;

    public AudioClip[] _clipsRhino;

    void Update()
    {
        origin = GetComponent<Rigidbody2D>().position + _raycastOffset;
        Vector2 direction = Vector2.down;

        // No layer mask is passed, so only the first collider along the ray is reported, and both
        // casts return the same collider.
        RaycastHit2D hitTourelle = Physics2D.Raycast(origin, direction, _raycastDistance);
        Debug.DrawLine(origin, origin + direction * _raycastDistance, Color.red, Time.fixedDeltaTime);

        origin = GetComponent<Rigidbody2D>().position + _raycastOffset;
        direction = Vector2.down;
        RaycastHit2D hitRhino = Physics2D.Raycast(origin, direction, _raycastDistance);
        Debug.DrawLine(origin, origin + direction * _raycastDistance, Color.red, Time.fixedDeltaTime);

        // Runs before this frame's detection, so it uses last frame's distance; both ints start at
        // 0, so the back animation plays every frame until something is detected.
        if(distanceBTWTourelle <= 0 || _playerController._isAlive == false)
        {
            _tourelleAnimator.Play("RadarTourelleBack");
        }

        if(distanceBTWRhino <= 0 || _playerController._isAlive == false)
        {
            _rhinoAnimator.Play("RadarTourelleBack");
        }

        if(hitTourelle.collider != null)
        {
            if(hitTourelle.collider.tag == "Tourelle")
            {
            if(Tourelle != hitTourelle.collider.gameObject.transform) StartCoroutine("WaitForIncoming");
            Tourelle = hitTourelle.collider.gameObject.transform;
            _tourelleAnimator.Play("RadarTourelle");
            }
        }

        if(hitRhino.collider != null)
        {
            if(hitRhino.collider.tag == "Rhino")
            {
            if(Rhino != hitRhino.collider.gameObject.transform) StartCoroutine("WaitForIncomingRhino");
            Rhino = hitRhino.collider.gameObject.transform;
            Debug.Log("cc");
            _rhinoAnimator.Play("RadarTourelle");
            }
        }

        // Distance keeps updating after the ray loses the object, until the object is destroyed.
        if(Tourelle != null)
        {
            distanceBTWTourelleF = Vector2.Distance(transform.position, Tourelle.position) - 35;
            distanceBTWTourelle = (int)distanceBTWTourelleF;    
        }

        if(Rhino != null)
        {
            distanceBTWRhinoF = Vector2.Distance(transform.position, Rhino.position) - 35;
            distanceBTWRhino = (int)distanceBTWRhinoF;    
        }
    }

    /// <summary>
    /// Waits 0.5 s, then plays a random clip; the int overload of Random.Range excludes the upper
    /// bound, so any index it returns fits a non-empty array.
    /// </summary>
    public IEnumerator WaitForIncoming()
    {
        yield return new WaitForSeconds(0.5f);
            _inComingFire.clip = _clipsTourelle[UnityEngine.Random.Range(0, _clipsTourelle.Length)];
            _inComingFire.Play();
    }
    public IEnumerator WaitForIncomingRhino()
    {
        yield return new WaitForSeconds(0.5f);
            _inComingRhino.clip = _clipsRhino[UnityEngine.Random.Range(0, _clipsRhino.Length)];
            _inComingRhino.Play();
    }
}
