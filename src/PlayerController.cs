/*
 * Drives a 2D platformer character from button input. Move, Jump and MoveVert store input in
 * fields, and FixedUpdate applies it each physics step together with linecasts that detect ground,
 * wall and slope contact. FixedUpdate moves the transform sideways, holds a wall slide for a
 * limited real time, tilts the body on slopes in 5-degree steps, mirrors scale and gravity while
 * the static _gravityReverse flag is set, and keeps the body bobbing without gravity while the
 * static _bubble flag is set. After Start, speed and jump values are read back from PlayerPrefs at
 * each use, so a stored value there decides them.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// The player counts as grounded when a linecast from its position to any of these points hits
    /// the Ground layer.
    /// </summary>
    public Transform[] groundChecks;
    public Transform wallCheck;
    /// <summary>
    /// Linecasts to these two points drive slope tilt, which happens only when exactly one of them
    /// hits ground.
    /// </summary>
    public Transform leftAngle;
    public Transform rightAngle;

    public float speed = 10.0f;
    public float jumpVelocity = 13.0f;
    /// <summary>
    /// Vertical speed held while sliding down a wall, negated under reversed gravity. _slidingTime
    /// is how many real seconds a slide is held.
    /// </summary>
    public float _wallVelocityY = -1.0f;
    public float _slidingTime = 1.0f;
    public Vector2 jumpFromWall = new Vector2(10.0f, 10.0f); //Forces in x,y for wall jumping.

    [HideInInspector]
    public float _moveHor;
    [HideInInspector]
    public float _moveVer;
    [HideInInspector]
    public bool finalAnimation;

    /// <summary>
    /// _direction and _verticalFactor drive the bubble float. _gravityBubble keeps the gravity
    /// scale saved when a bubble starts, and 0 means nothing is saved.
    /// </summary>
    float _direction = 1f, _verticalFactor = 3f, _gravityBubble;
    float velocity;
    float _maxSlideTime; //Maximum time for sliding in a wall.

    /// <summary>
    /// Accumulated z rotation in degrees, changed in steps of 5 and applied through
    /// Quaternion.Euler.
    /// </summary>
    int angle;

    bool grounded;
    bool walled;
    bool jump;
    bool _wallJump;
    bool _startSlideTimer;
    /// <summary>
    /// Set on landing and on a wall jump, and cleared when the slide time runs out, so a slide
    /// can't restart until one of those happens.
    /// </summary>
    bool _slideCheck;
    /// <summary>
    /// Set once the body moves along gravity in the air. A wall slide starts only after that, and
    /// Jump clears it.
    /// </summary>
    bool _fallCheck;
    bool facingRight = true;
    /// <summary>
    /// True while normal gravity is applied, so the scale and gravity flip below runs once per
    /// switch rather than every step.
    /// </summary>
    bool handle = true;
    bool leftGroundHit, rightGroundHit;
    public static bool _gravityReverse = false;
    public static bool _bubble;

    Transform myTrans;
    Rigidbody2D myBody;
    Animator myAnim;
    // Start is called before the first frame update
    void Start()
    {
        myBody = GetComponent<Rigidbody2D>();
        myTrans = GetComponent<Transform>();
        myAnim = GetComponent<Animator>();

        // From here on FixedUpdate and Jump read these stored values, and the fields serve only as
        // fallback defaults.
        PlayerPrefs.SetFloat("PlayerSpeed",speed);
        PlayerPrefs.SetFloat("PlayerJump",jumpVelocity);
        PlayerPrefsX.SetVector2("PlayerJumpWall",jumpFromWall);

        // Static fields keep their values across scene loads, so they are cleared here on each
        // start.
        SwitchShield._shieldTurn = false;
        SwitchBubble._bubbleTurn = false;
        DestroyPlayer._noDestroyPlayer = false;

        _gravityReverse = false;
        _bubble = false;
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        grounded = false;

        foreach (Transform check in groundChecks)
        {
            // Because of |=, one hit is enough to make grounded true. An empty groundChecks array
            // leaves it false.
            grounded |= Physics2D.Linecast((Vector2)myTrans.position,(Vector2)check.position,1 << LayerMask.NameToLayer("Ground"));
        }

        myAnim.SetBool("Ground",grounded);


        RaycastHit2D wallCheckHit = Physics2D.Linecast((Vector2)myTrans.position,wallCheck.position,1 << LayerMask.NameToLayer("Wall"));

        if(wallCheckHit.collider != null) { walled = true; }
        else { walled = false; }

        myAnim.SetBool("Wall",walled);

        leftGroundHit = Physics2D.Linecast((Vector2)myTrans.position,leftAngle.position,1 << LayerMask.NameToLayer("Ground"));
        rightGroundHit = Physics2D.Linecast((Vector2)myTrans.position,rightAngle.position,1 << LayerMask.NameToLayer("Ground"));



        float move = 0f;
        float horMove = PlayerPrefs.GetFloat("PlayerSpeed",speed);
        
        // The step carries the sign of _moveHor. Speed 10 with a 0.02 s step gives 0.2 units per
        // physics step.
        if(_moveHor != 0)
        {        
            move = horMove * _moveHor;
            move *= Time.deltaTime;
        }

        if(!finalAnimation)
        {
            // Outside a wall jump, x velocity is zeroed every step, so sideways motion comes only
            // from Translate. During a wall jump this block is skipped, and the jump's x velocity
            // carries the body.
            if(!_wallJump)
            {
                myTrans.Translate(move,0,0);
                myBody.velocity = new Vector2(0,myBody.velocity.y);

                //Change direction if sprite is going to right or left. Example: _moveHor == 1 and facingRight == false for turn the sprite to right.
                if(_moveHor > 0 && !facingRight) { Flip(); }else if(_moveHor < 0 && facingRight) { Flip(); }
            }

            if(!grounded)
            {

                // Falling means moving along gravity, which is upward when gravity is reversed.
                // Once the body falls, the wall jump ends and input control returns.
                if(_gravityReverse)
                {
                    if(myBody.velocity.y>0)
                    {
                        _fallCheck = true;
                        _wallJump = false;
                    }
                }
                else
                {
                    if(myBody.velocity.y<0)
                    {
                        _fallCheck = true;
                        _wallJump = false;
                    }
                }
                

                if(walled)
                {
                    // Example: with _slidingTime 1, a slide that starts at real time 12.0 ends at
                    // 13.0. realtimeSinceStartup ignores Time.timeScale.
                    if(_slideCheck && !jump && _fallCheck)
                    {
                        float localWallVelocityY = _gravityReverse? - _wallVelocityY : _wallVelocityY;
                        myBody.velocity = new Vector2(myBody.velocity.x,localWallVelocityY);
                        
                        if(!_startSlideTimer)
                        {
                            _maxSlideTime = Time.realtimeSinceStartup + _slidingTime;
                            _startSlideTimer = true;
                        }else if(Time.realtimeSinceStartup >= _maxSlideTime)
                        {
                            _slideCheck = false;
                            _startSlideTimer = false;
                        }
                    }

                    _wallJump = false;
                }

                myAnim.SetFloat("vSpeed",myBody.velocity.y);


            }else
            {
                // Landing resets the slide allowance, the timer and the fall flag for the next
                // wall contact.
                myAnim.SetFloat("vSpeed",0);
                _slideCheck = true;
                _startSlideTimer = false;
                _fallCheck = false;
                _wallJump = false;
            }

            //Normalize rotation in z axis to 0 degrees.
            if(myTrans.eulerAngles.z != 0)
            {
                if(!grounded)
                {   
                    // eulerAngles.z lies between 0 and 360, so a value above 180 is a negative
                    // tilt. Each step moves angle 5 degrees back toward 0, so an angle of -10 (z
                    // 350) becomes -5 and then 0.
                    if(myTrans.eulerAngles.z > 180)
                    {
                        angle += 5;
                    }else
                    {
                        angle -= 5;
                    }
                    
                    myTrans.rotation = Quaternion.Euler(0,0,angle);
                    
                }
                else
                {
                    // On the ground, the body levels only while its vertical velocity is exactly
                    // 0.
                    if(myBody.velocity.y == 0)
                    {
                        if(myTrans.eulerAngles.z > 180)
                        {
                            angle += 5;
                        }else
                        {
                            angle -= 5;
                        }

                        myTrans.rotation = Quaternion.Euler(0,0,angle);
                    }
                }
            }


            //Always player will rotate in ground(but not in walls or in middle of air).
            if(grounded)
            {
                // This runs after leveling, so both can change angle in the same step. The sign of
                // the 5-degree step depends on facing and on gravity direction.
                if(leftGroundHit && !rightGroundHit)
                {
                    if(!_gravityReverse)
                    {
                        if(facingRight){ angle -= 5;}
                        else { angle += 5;}
                    }
                    else
                    {
                        if(facingRight){ angle += 5;}
                        else { angle -= 5;}
                    }
                    
                    myTrans.rotation = Quaternion.Euler(0,0,angle);
                }
                if(!leftGroundHit && rightGroundHit)
                {
                    if(!_gravityReverse)
                    {
                        if(facingRight){ angle += 5;}
                        else { angle -= 5;}
                    }
                    else
                    {
                        if(facingRight){ angle -= 5;}
                        else { angle += 5;}
                        
                    }

                    myTrans.rotation = Quaternion.Euler(0,0,angle);
                }
            }


            // Prueba para cambiar el signo de gravedad
            myAnim.SetBool("GravityReverse",_gravityReverse);
            if(_gravityReverse && handle)
            {
                handle = false;         
                // Abs followed by a sign sets the y scale and gravityScale to a known sign
                // whatever their current values, which turns the body upside down.
                myTrans.localScale = new Vector3(myTrans.localScale.x,Mathf.Abs(myTrans.localScale.y)*-1f,myTrans.localScale.z);
                myBody.gravityScale = Mathf.Abs(myBody.gravityScale)*-1f;
            }else if(!_gravityReverse && !handle)
            {
                handle = true;
                myTrans.localScale = new Vector3(myTrans.localScale.x,Mathf.Abs(myTrans.localScale.y),myTrans.localScale.z);
                myBody.gravityScale = Mathf.Abs(myBody.gravityScale);
            }

            //Bubble continue focus in the player.
            if(_bubble)
            {
                // The gravity scale is saved only on the first bubble step, because gravityScale
                // is 0 from then on.
                if(_gravityBubble == 0){_gravityBubble = myBody.gravityScale;}

                myBody.gravityScale = 0;
                velocity = myBody.velocity.y;
            
                // Vertical velocity changes by 10 per second in _direction and turns around past
                // +5 and -5. With a 0.02 s step it changes by 0.2 per step, so going from -5 to +5
                // takes 50 steps.
                if(velocity> 5 ) { _direction = -1;}
                if(velocity <= -5) { _direction = 1; }
            
            
                myBody.velocity = new Vector2(myBody.velocity.x,velocity + Time.deltaTime * _direction * 10); 

                if(_moveVer != 0)
                {
                    // Vertical input moves the transform directly by _verticalFactor (3) units per
                    // second for each unit of input.
                    myTrans.position += new Vector3(0,_verticalFactor * _moveVer * Time.deltaTime, 0); 
                }

            }else
            {
                _moveVer = 0;
                // Zero gravity marks a bubble that just ended. The saved value is given the sign
                // of the current gravity, since it may have been saved before a switch.
                if(myBody.gravityScale == 0)
                {
                    if(!_gravityReverse)
                    {
                        if(Mathf.Sign(_gravityBubble) == -1)
                        {
                            _gravityBubble *= -1;
                        }
                    }
                    else if(Mathf.Sign(_gravityBubble) == 1)
                    {
                        _gravityBubble *= -1;
                    }

                    myBody.gravityScale = _gravityBubble;
                    // Reset so the next bubble saves a fresh value.
                    _gravityBubble = 0;
                }

            }            
        }else
        {
            // move was computed from the old _moveHor before this line, so forced rightward
            // walking takes effect from the next step. Move, Jump and MoveVert ignore input in
            // this state.
            _moveHor = 1;
            transform.Translate(move,0,0);
            myAnim.SetFloat("vSpeed",myBody.velocity.y);
        }
        
        myAnim.SetFloat("Speed",Mathf.Abs(_moveHor));
    }

    void Update()
    {
        // With time scale 0, stored input is cleared, so after resuming the player waits for new
        // input.
        if(Time.timeScale == 0)
        {
            _moveHor = 0;
            _moveVer = 0;
        }
    }

    //flip the char sprite.
    void Flip()
    {
        facingRight = !facingRight;
        Vector3 localscale = myTrans.localScale;
        localscale.x *= -1;
        myTrans.localScale = localscale;
    }

    //Horizontal Move from button.
    public void Move(float horizontal_input)
    {
        if(!finalAnimation)
        {
            // Input is kept during a wall jump, but FixedUpdate leaves it unused until the jump
            // ends.
            _moveHor = horizontal_input;  
        }
    }

    //Jump from button.
    public void Jump(bool jumpBool)
    {
        if(!finalAnimation)
        {
            jump = jumpBool;

            if(jump)
            {
                _fallCheck = false;

                if(grounded)
                {
                    // Velocity is zeroed first so the jump sets vertical speed to exactly the jump
                    // value instead of adding it to a fall.
                    myBody.velocity = Vector2.zero; //this fix the jump.
                    
                    float actualJumpVel = PlayerPrefs.GetFloat("PlayerJump",jumpVelocity);
                    float jumpVelocityGravity = _gravityReverse ? -actualJumpVel :actualJumpVel ;
                    myBody.velocity += jumpVelocityGravity * Vector2.up;
                }
                
                // A wall jump pushes away from the wall, so facing right gives negative x, and
                // Flip turns the sprite to match. _wallJump then blocks input until the body falls
                // or touches a wall.
                if(!grounded && walled)
                {
                    myBody.velocity = Vector2.zero; 
                    _wallJump = true;
                    _slideCheck = true;
                    _startSlideTimer = false;
                    
                    Vector2 jumpFromWalls = PlayerPrefsX.GetVector2("PlayerJumpWall",jumpFromWall);
                    float xValJump, yValJump = _gravityReverse? -jumpFromWalls.y : jumpFromWalls.y;

                    xValJump = facingRight? -jumpFromWalls.x : jumpFromWalls.x;
                    myBody.velocity = new Vector2(xValJump,yValJump);
                    Flip();
                }

                jump = false;
            }
        }
    }

    //Bubble vertical move from button.
    public void MoveVert(float vertical_input)
    {
        if(!finalAnimation)
        {
            _moveVer = vertical_input;
        }
    }
}
