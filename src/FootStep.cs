/*
 * Plays footstep sounds at distance intervals while the player is grounded. Each grounded frame
 * adds the distance moved in X and Z since the last grounded frame. Once the sum reaches a
 * randomised step length, a random clip plays at a random pitch and a new length is rolled.
 */
using UnityEngine;

public class FootStep : MonoBehaviour
{
    public AudioSource _footStepSource;
    public AudioClip[] _footStep;
    Vector3 _lastPos;
    Vector3 _currentPos;
    public float _travelledDistance;
    public float _stepDistance;
    /// <summary>
    /// Starts at 0, so the first grounded frame plays a step; afterwards it is _stepDistance times
    /// 0.8–1.2, e.g. 2 gives 1.6 to 2.4.
    /// </summary>
    float _randomStepDistance;

    public PlayerController _playerController;
    void Start()
    {
        _lastPos = new Vector3(transform.position.x, 0,transform.position.z);
    }

    
    void Update()
    {
        if(_playerController._isGrounded)
        {
            DeltaMovement();
        }
    }

    private void DeltaMovement()
    {
        _currentPos = new Vector3(transform.position.x, 0, transform.position.z);
        _travelledDistance += Vector3.Distance(_lastPos, _currentPos);

        if(_travelledDistance >= _randomStepDistance)
        {
            PlayFootStep();
            _travelledDistance = 0;
            _randomStepDistance = _stepDistance * Random.Range(0.8f, 1.2f);
        }

        // Updated only while grounded, so distance covered in the air is added on the first
        // grounded frame after landing.
        _lastPos = _currentPos;
    }

    private void PlayFootStep()
    {
        _footStepSource.pitch = Random.Range(1.8f, 2.4f);
        _footStepSource.PlayOneShot(_footStep[Random.Range(0, _footStep.Length)]);
    }
}
