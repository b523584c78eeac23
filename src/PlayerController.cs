/*
 * Runs the player's movement, jump, death and combat collisions. While alive, Update enables the
 * blade or punch collider from AnimatorController's attack flags, moves the player forward through
 * MovePlayer and ramps the speed. It also turns those flags into two invincibility timers that the
 * trigger and collision handlers compare against zero. FixedUpdate reads the Jump button and calls
 * MovePlayer, which smooths velocity, raycasts down for ground, applies jump forces and sets
 * _jumpAnimControl for AnimatorController. Death effects run only while _score._Iscore is above
 * 10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.Rendering.VirtualTexturing.Debugging;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    [Header("True = Course Activée | False = Course Désactivée")]
    public bool _isAlive;
    public bool _balleParee;
    public Tourelle _Tourelle;
    public ParadeBullet _paradeBullet;
    public DestroyBullet _destroyBullet;
    /// <summary>
    /// Invincibility timers: -0.1 means off, about 0.2 means on; the handlers treat a value of 0 or
    /// more as invincible.
    /// </summary>
    public float _invicibilityTourelle;
    public float _invicibilityRhino;
    public bool _IsInvincibleTourelle;
    public bool _IsInvincibleRhino;

    /// <summary>
    /// Set by touching a DeathZone; Update then kills the player and raises drag.
    /// </summary>
    public bool _isFallen;
    [Header("Modificateurs de Vitesse")]
    private Vector3 velocity = Vector3.zero;

    [Header ("Attaque")]
    public float _CDAttackLame;
    public GameObject _colliderLame;

    public GameObject _colliderPunch;

    public float _speed;

    public float _coefSpeed;

    public float _horizontalMovement;
    public Animator _coreAnimator;

    [Header("Raycast")]
    public Vector2 _raycastOffset;
    public float _raycastDistance = 5f;
    public float _CDJump;

    public LayerMask _collisionLayer;

    [Header("Vérificateurs du Saut")]
    public bool _canJumping = true;
    /// <summary>
    /// _impulse while Jump is held and 0 otherwise, switched to _jump late in a jump.
    /// </summary>
    float _jumpForce;
    
    public bool _isJumping;

    public float _impulse = 1;
    public float _jump = 1f; 

    public Rigidbody2D _playerBody;

    public GameObject hitColliderRight;

    /// <summary>
    /// 0 grounded, 1 airborne with Jump held, 2 airborne without; read by
    /// AnimatorController.JumpControl.
    /// </summary>
    public int _jumpAnimControl;

    public bool _isGrounded;

    public AnimatorController _animatorController;

    public Score _score;

    public GameOverMenu _gameOverMenu;
    
    public ParticleSystem _deathExplosion;

    public ParticleSystem _ShieldLightning;

    public ParticleSystem _deathParticle;

    public GameObject _sekhemAnimator;

    public ScreenShake _screenShake;

    public bool _deathSoundBool;

    public AudioSource _deathSound;
    void Start()
    {
        _jumpForce = 0f;
        _canJumping = true;
        _isJumping = false;
        _colliderLame.SetActive(false);
        
        // Starting below zero means neither invincibility is active before an attack.
        _invicibilityTourelle = -0.1f;
        _invicibilityRhino = -0.1f;

        _isFallen = false;
    }

    
    void Update()
    {
        if(_isAlive == true)
        {
            if(_animatorController._isLightAttacking == true)
            {
                _colliderLame.SetActive(true);
            }
            else if(_animatorController._isHeavyAttacking == true)
            {
                _colliderPunch.SetActive(true);
            }
            else
            {
                _colliderLame.SetActive(false);
                _colliderPunch.SetActive(false);
                _coreAnimator.SetBool("_isAlive", true);
            }

            // Target horizontal velocity is _speed times the physics step, e.g. 500 × 0.02 = 10;
            // FixedUpdate's MovePlayer call reuses this value.
            _horizontalMovement = _speed * Time.fixedDeltaTime;
            MovePlayer(_horizontalMovement);
            SpeedUpdate();
        }
        else if(_isAlive == false && _score._Iscore > 10)
        {
            // Keeps the death sound to one play; Death clears the flag a second later.
            if(_deathSoundBool == false)
            {
                _deathSoundBool = true;
                _deathSound.Play();
            }
            _coreAnimator.SetBool("_isAlive", false);
            _sekhemAnimator.SetActive(false);
            _speed = 0;
            _deathParticle.Play();
            _horizontalMovement = _speed;
            GetComponent<Rigidbody2D>().drag = 1000;
            StartCoroutine(Death());
        } 

        if(_invicibilityTourelle <= -0.2f)
        {
            _IsInvincibleTourelle = false;
        }

        if(_invicibilityRhino <= -0.2f)
        {
            _IsInvincibleRhino = false;
        }
        // Either attack turns a Bullet hit into a scoring hit; only the heavy attack does so for
        // Rhino.
        if(_animatorController._isHeavyAttacking == true || _animatorController._isLightAttacking == true)
        {
            _IsInvincibleTourelle = true;
        }
        else if(_animatorController._isHeavyAttacking == false && _animatorController._isLightAttacking == false)
        {
            _IsInvincibleTourelle = false;
        }
        if(_IsInvincibleTourelle == true)
        {
            // Rewritten every frame, so the value sits near 0.2 − deltaTime (about 0.183 at 60
            // fps) exactly while the flag is true, then drops straight to -0.1.
            _invicibilityTourelle = 0.2f;
            _invicibilityTourelle -= Time.deltaTime;
        }
        else
        {
            _invicibilityTourelle = -0.1f;
        }
        if(_animatorController._isHeavyAttacking == true)
        {
            _IsInvincibleRhino = true;
        }
        else if(_animatorController._isHeavyAttacking == false)
        {
            _IsInvincibleRhino = false;

        }
        if(_IsInvincibleRhino == true)
        {
            _invicibilityRhino = 0.2f;
            _invicibilityRhino -= Time.deltaTime;
        }
        else
        {
            _invicibilityRhino = -0.1f;
        }

        if(_balleParee == true)
        {
            Time.timeScale = 1f;
        }

        // A DeathZone contact kills on the next Update, and the very high drag stops the body.
        if(_isFallen == true)
        {
            GetComponent<Rigidbody2D>().drag = 10000;
            _isAlive = false;
        }
    }
    public void FixedUpdate()
    {
        Vector2 origin = GetComponent<Rigidbody2D>().position + _raycastOffset;
        Vector2 direction = Vector2.down;

        RaycastHit2D hit = Physics2D.Raycast(origin, direction, _raycastDistance, _collisionLayer);
        Debug.DrawLine(origin, origin + direction * _raycastDistance, Color.green, Time.fixedDeltaTime);

        // Holding Jump sets the impulse each physics step; releasing clears _canJumping, which
        // MovePlayer sets again only while _CDJump equals 0.8.
        if(Input.GetButton("Jump"))
        {
            _isJumping = true;
            _jumpForce = _impulse;
        }
        else
        {
            _isJumping = false;
            _canJumping = false;
            _jumpForce = 0;
        }
        // MovePlayer also runs from Update; Time.inFixedTimeStep inside it limits jump forces to
        // this physics call.
        MovePlayer(_horizontalMovement);
    }

    public void MovePlayer(float _horizontalMovement)
    {

        Vector2 origin = GetComponent<Rigidbody2D>().position + _raycastOffset;
        Vector2 direction = Vector2.down;

        RaycastHit2D hit = Physics2D.Raycast(origin, direction, _raycastDistance, _collisionLayer);

        Vector3 targetVelocity = new Vector2(_horizontalMovement, _playerBody.velocity.y);
        // SmoothDamp eases toward the target over about 0.05 s, with velocity holding its state
        // between calls; the target keeps the current y velocity so gravity and jumps are
        // untouched.
        _playerBody.velocity = Vector3.SmoothDamp(_playerBody.velocity, targetVelocity, ref velocity, 0.05f);
        
        // A ground hit re-arms the jump cooldown at 0.8 and hides hitColliderRight; in the air it
        // is shown.
        if(hit.collider != null)
            {
                _CDJump = 0.8f;
                hitColliderRight.SetActive(false);
                _isGrounded = true;
            }
        else
            {
                hitColliderRight.SetActive(true);
                 _isGrounded = false;
            } 
        // Exact float equality holds because 0.8f was assigned directly above; once decremented it
        // no longer matches until the ground resets it.
        if(_CDJump == 0.8f)
            {
                _canJumping = true;
            }

            // Each physics step with Jump held subtracts fixedDeltaTime from _CDJump and applies
            // an impulse of _jumpForce. From 0.7 down, after about five 0.02 s steps, a continuous
            // _jump force is added too. Reaching 0 while airborne ends the jump.
            if (_isJumping && _canJumping && Time.inFixedTimeStep)
            {
                _CDJump -= Time.fixedDeltaTime;
                
                if(_CDJump <= 0 && hit.collider == null)
                {
                    _canJumping = false;
                    _isJumping = false;
                }
                if(_CDJump <= 0.8)
                {
                    _playerBody.AddForce(new Vector2(0f, _jumpForce), ForceMode2D.Impulse);

                    if(_CDJump <= 0.7)
                    {
                        _jumpForce = _jump;
                        _playerBody.AddForce(new Vector2(0f, _jumpForce), ForceMode2D.Force);
                    }
                }
            }
                
                // The early returns keep the airborne codes from being overwritten by the grounded
                // 0.
                if(_isJumping && hit.collider == null)
                {
                   _jumpAnimControl = 1;
                   return;
                }
                if(!_isJumping && hit.collider == null)
                {
                   _jumpAnimControl = 2;
                   return;
                }
                _jumpAnimControl = 0;
    }

    /// <summary>
    /// Adds _coefSpeed per second while _speed is at most 1000; because the check comes before the
    /// add, the final value can pass 1000 by up to one frame's increment.
    /// </summary>
    private void SpeedUpdate()
    {
        if(_speed <= 1000)
        {
            _speed += _coefSpeed * Time.deltaTime;

        }else
        {
            _speed += 0 * Time.deltaTime;
        }
    }

    void OnTriggerEnter2D(Collider2D other) 
    {
        // A bullet arriving while the timer is at or above 0 adds 30 score, sets speed to 1000,
        // shakes the camera and sets _balleParee so Update keeps time scale at 1; otherwise the
        // player dies. Both branches destroy the bullet.
        if(other.gameObject.tag == "Bullet" && _invicibilityTourelle >= 0)
        {
            _screenShake.CameraShake(1f, 0.2f);
            _balleParee = true;
            _isAlive = true;
            _speed = 1000;
            _score._score = _score._score + 30;
            Destroy(other.gameObject);
        }
        else if(other.gameObject.tag == "Bullet" && _invicibilityTourelle < 0)
        {
            _isAlive = false;
            Destroy(other.gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Rhino contact during a heavy attack deactivates it, adds 300 score and sets speed to
        // 1000; otherwise the player dies with explosion and lightning effects.
        if(other.gameObject.tag == "Rhino"  && _invicibilityRhino >= 0)
        { 
            Time.timeScale = 1f;
            _isAlive = true;
            _speed = 1000;
            other.gameObject.SetActive(false);
            _score._score = _score._score + 300;
            _score.MaxSpeedParticle();
            _screenShake.CameraShake(1f, 0.2f);
        }
        else if(other.gameObject.tag == "Rhino" && _invicibilityRhino < 0)
        {
            _isAlive = false;
            _deathExplosion.Play();
            _ShieldLightning.Play();
        }

        // Any non-DeathZone collision clears _isFallen, so the latest collision decides its value.
        if (other.gameObject.tag == "DeathZone")
        {
            _isFallen = true;
        }    
        else
        {
            _isFallen = false;
        }
    }

    /// <summary>
    /// Only waits one second.
    /// </summary>
    public IEnumerator ReperageTouche()
    {
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Zeroing _Iscore first stops Update re-entering the death branch; a second later the menu
    /// flag is set, drag is cleared and the death sound is re-armed.
    /// </summary>
    public IEnumerator Death()
    {
        _gameOverMenu._isAliveAgain = false;
        _score._Iscore = 0;
        yield return new WaitForSeconds(1f);
        _gameOverMenu._isAliveAgain = true;
        GetComponent<Rigidbody2D>().drag = 0;
        _deathSoundBool = false;
    }
}
