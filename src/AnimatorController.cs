/*
 * Drives the character's Animator bools, particles and sounds from the PlayerController's state
 * and the left mouse button. Each frame Update runs RunningControl, JumpControl and AttackControl
 * in that order. It then shows or stops the charge particle depending on how long the button has
 * been held. AttackControl accumulates _attackTimer while the button is down; on release, a hold
 * under 0.2 s becomes a light attack and 0.2 s or more a heavy one. Coroutines keep
 * _isLightAttacking and _isHeavyAttacking true for fixed windows. JumpControl and PlayerController
 * read those two flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorController : MonoBehaviour
{
    [SerializeField]
    public Animator _coreAnimator;
    public PlayerController _playerController;

    public bool _isFalling;
    public ParticleSystem _runParticles;
    public ParticleSystem _slashParticle;
    public ParticleSystem _impusleParticle;
    public ParticleSystem _lightAttackSparke;
    public ParticleSystem _punchParticule;
    /// <summary>
    /// Seconds the left button has been held in the current press; 0.2 is the split between light
    /// and heavy attacks, and the idle branch of AttackControl sets it back to 0.
    /// </summary>
    [Header("Durée de pression du Click")]
    public float _attackTimer;

    public bool _isLightAttacking;

    public bool _isHeavyAttacking;

    public ParticleSystem _receptionParticles;

    public ParticleSystem _heavyAttackChargerParticle;

    public ParticleSystem _heavyAttackChargerSparkesParticle;

    public GameObject _heavyAttackChargerSparkesGO;

    /// <summary>
    /// Latch so the two charge sounds start only once per press; cleared in AttackControl's idle
    /// branch.
    /// </summary>
    public bool _attackCharge;

    public List<AudioSource> _heavyAttackCharge;

    public AudioSource _heavyAttackAudio;

    public List<AudioSource> _lightAttackSounds;

    public AudioSource _jumpAudio;
    /// <summary>
    /// Set when the jump sound plays and cleared on landing, so one jump plays the sound once even
    /// though JumpControl runs every frame.
    /// </summary>
    public bool _jumpAudioBool;

    public AudioSource _rollAudio;
    public bool _rollAudioBool;
    void Start()
    {
        // All driven Animator bools start false; RunningControl raises _isAlive on the first frame
        // the player is alive.
        _coreAnimator.SetBool("_isAlive", false);
        _coreAnimator.SetBool("_isJumping", false);
        _coreAnimator.SetBool("_isFalling", false);
        _coreAnimator.SetBool("_isRecepting", false);
        _coreAnimator.SetBool("_isLightAttacking", false);
        _coreAnimator.SetBool("_isHeavyAttacking", false);
    }

    
    void Update()
    {
        RunningControl();
        JumpControl();
        AttackControl();
        
        // Reads _attackTimer after AttackControl has updated it this frame, e.g. at 0.25 s held
        // the charge particle plays and the spark coroutine is started again on that frame.
        if(Input.GetMouseButton(0) && _attackTimer > 0.2)
        {
            _heavyAttackChargerParticle.Play();
            StartCoroutine("WaitForNextHeavyAttackCharged");
        }
        else
        {
           _heavyAttackChargerParticle.Stop();
        }
    }
    private void RunningControl()
    {
        if(_playerController._isAlive == true)
        {
            _coreAnimator.SetBool("_isAlive", true);

        }else
        {
            _coreAnimator.SetBool("_isAlive", false);
        }
    }

    private void JumpControl()
    {
        // _jumpAnimControl comes from PlayerController.MovePlayer: 1 airborne with Jump held, 2
        // airborne without, 0 grounded. Both jump states are skipped while either attack flag is
        // set.
        if(_playerController._jumpAnimControl == 1 && (_isLightAttacking == false && _isHeavyAttacking == false))
        {
            _coreAnimator.SetBool("_isJumping", true);

            if(_jumpAudioBool == false)
            {
                _jumpAudioBool = true;
                JumpAudio();
            }
        }
        else if(_playerController._jumpAnimControl == 2 && (_isLightAttacking == false && _isHeavyAttacking == false))
        {
            _coreAnimator.SetBool("_isJumping", false);
            _coreAnimator.SetBool("_isFalling", true);
            _isFalling = true;
        }
         else if(_isFalling == true && _playerController._isGrounded == true && (_isLightAttacking == false && _isHeavyAttacking == false))
        {
            _coreAnimator.SetBool("_isFalling", false);
            _coreAnimator.SetBool("_isRecepting", true);
            _jumpAudioBool = false;
        }
        else if(_playerController._isGrounded == false)
        {
            _coreAnimator.SetBool("_isFalling", true);
        }
        else
        {
            _coreAnimator.SetBool("_isJumping", false);
            _coreAnimator.SetBool("_isFalling", false);
            _coreAnimator.SetBool("_isRecepting", false);
        }  
    }

    public void AttackControl()
    {
        // While held, time accumulates; on the release frame GetMouseButton is false and one of
        // the GetMouseButtonUp branches below reads the total.
        if(Input.GetMouseButton(0))
        {
            _attackTimer+= Time.deltaTime;

            // A new press cancels light-attack sounds still pending from the previous tap.
            StopCoroutine("WaitForNextLightAttackSound");
            StopCoroutine("WaitForNextLightAttackGroundSound");
            if(_attackCharge == false && _attackTimer > 0.2)
            {
              _attackCharge = true;
              _heavyAttackCharge[0].Play();
              _heavyAttackCharge[1].Play();
            }
        }
        else if(Input.GetMouseButtonUp(0) && _attackTimer < 0.2 && _playerController._isGrounded == true)
        {  
            _coreAnimator.SetBool("_isLightAttacking", true);
            StartCoroutine("WaitForNextLightAttack");

            StartCoroutine("WaitForNextLightAttackGroundSound");
        }
        else if(Input.GetMouseButtonUp(0) && _attackTimer < 0.2 && _playerController._isGrounded == false)
        {  
            _coreAnimator.SetBool("_isLightAttacking", true);
            StartCoroutine("WaitForNextLightAttack");

            StartCoroutine("WaitForNextLightAttackSound");
        }
        else if(Input.GetMouseButtonUp(0) && _attackTimer >= 0.2)
        {
            _coreAnimator.SetBool("_isHeavyAttacking", true);
            StartCoroutine("WaitForNextHeavyAttack");

            _heavyAttackAudio.Play();
        }
        else
        {
            _attackTimer = 0;
            _coreAnimator.SetBool("_isLightAttacking", false);
            _coreAnimator.SetBool("_isHeavyAttacking", false);
            _attackCharge = false;
            _heavyAttackCharge[1].Stop();
        }
    }
    /// <summary>
    /// The 0.3 s window in which PlayerController enables the blade collider and sets
    /// _IsInvincibleTourelle.
    /// </summary>
    public IEnumerator WaitForNextLightAttack()
    {

           _isLightAttacking = true;
           yield return new WaitForSeconds(0.3f);
           _isLightAttacking = false;

    }

    public IEnumerator WaitForNextLightAttackSound()
    {

           yield return new WaitForSeconds(0.1f);
           _lightAttackSounds[0].Play();

    }

    public IEnumerator WaitForNextLightAttackGroundSound()
    {
           yield return new WaitForSeconds(0.05f);
           _lightAttackSounds[1].Play();

           yield return new WaitForSeconds(0.1f);
           SparkLightAttackParticle();
    }

    /// <summary>
    /// The 0.5 s window in which PlayerController enables the punch collider and both invincibility
    /// flags.
    /// </summary>
    public IEnumerator WaitForNextHeavyAttack()
    {
        _isHeavyAttacking = true;
        yield return new WaitForSeconds(0.5f);
        _isHeavyAttacking = false;
    }

    /// <summary>
    /// Shows the spark object and plays its particle, then hides the object 0.2 s later.
    /// </summary>
    public IEnumerator WaitForNextHeavyAttackCharged()
    {
        _heavyAttackChargerSparkesGO.SetActive(true);
        _heavyAttackChargerSparkesParticle.Play();
        yield return new WaitForSeconds(0.2f);
        _heavyAttackChargerSparkesGO.SetActive(false);
    }

    public void RunParticles()
    {
        _runParticles.Play();
    }
    public void ReceptionParticles()
    {
        _receptionParticles.Play();
    }
    
    public void SlashParticle()
    {
        _slashParticle.Play();
    }

    public void PunchParticle()
    {
        _punchParticule.Play();
    }
    
    public void ImpulseParticule()
    {
        _impusleParticle.Play();
    }

    public void SparkLightAttackParticle()
    {
        _lightAttackSparke.Play();
    }
    
    /// <summary>
    /// Random pitch between 0.6 and 1.4 so repeated jumps don't sound identical; RollAudio uses a
    /// higher band of 1.5 to 2.
    /// </summary>
    public void JumpAudio()
    {
        _jumpAudio.pitch = Random.Range(0.6f, 1.4f);
        _jumpAudio.Play();
    }
    public void RollAudio()
    {
        _rollAudio.pitch = Random.Range(1.5f, 2f);
        _rollAudio.Play();
    }
    
}
