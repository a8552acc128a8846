/*
 * Drives a 2D player character from a mobile joystick. Update reads the stick into RLmove, flips
 * facing, sends grounded state and vertical speed to the Animator, and picks attack triggers.
 * FixedUpdate turns RLmove into smoothed horizontal velocity, refreshes the ground check, adds
 * extra fall gravity, spends jumps and eases the animator speed. Buttons, the hit box and
 * state-machine behaviours reach it through the static instance and change Movespeed, isAttack,
 * JumpHasInput and isChangAnimatorSpeed from outside. Jumps are counted in JumpCount: the ground
 * check refills it to 2, JumpCheck spends it, and State turns it into CanJump.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clound : MonoBehaviour,IDamageable
{
    /// <summary>
    /// Set in Awake, so other scripts must not read it before this object has woken; a second
    /// Clound would replace it.
    /// </summary>
    public static Clound instance;
    public int facingDirction = 1;
    private bool isFacingRight = true;
    [SerializeField] [Header("移动端摇杆")]
    public Joystick Mobile_Joy;
    [SerializeField] [Header("人物移动类属性")]
    public Vector2 RLmove;
    public float AcceleraTime;
    public float DcceleraTime;
    public float Movespeed;
    /// <summary>
    /// Cached once in Start, so Movement's target speed uses the fixed step in force at that
    /// moment.
    /// </summary>
    private float fixedDeltaTime;
    /// <summary>
    /// SmoothDamp's running velocity, shared by all three Movement branches so a change of
    /// direction continues smoothly instead of restarting.
    /// </summary>
    public float VElocityX;
    [Header("人物组件加载")]
    public Animator anim;
    public Rigidbody2D rb;
    [Header("攻击动画状态")]
    public bool isChangAnimatorSpeed;   
    [Header("人物跳跃")]
    public bool CanJump;//是否起跳
    public float JumpingSpeed;//起跳力度
    public float FallMultiplier;//下坠速度
    public float LowMultiplier;//跳跃高度
    public float JumpFloat;//蹬墙跳动时间
    public float JumpHeightMultiplier = 0.5f;
    public int JumpCount;
    public bool Jumpressd;
    public bool JumpHasInput;
    public float flySpeed;//飞行速度
    public float JumpDust;//跳跃的尘埃特效高度
    [Header("触地判断")]
    public float RedXOffset;
    public float RedYOffset;
    public float RedXSize;
    public float RedYSize;
    public LayerMask GroundLayerMask;//触地图层
    [Header("人物当前状态")]
    public bool isJump;//是否跳跃
    public bool isOnGround;//是否触地
    public float health;
    [Header("攻击状态")]
    public bool isAttack;//普通攻击
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        fixedDeltaTime = Time.fixedDeltaTime;
        JumpCount = 0;
    }
    /// <summary>
    /// The ground check runs after Movement and before JumpCheck, so a jump pressed while the box
    /// still overlaps ground sees JumpCount freshly refilled to 2.
    /// </summary>
    void FixedUpdate()
    {
        //移动
        Movement(RLmove);
        //是否触地检测
        isOnGround = OnGround();
        //人物下落
        FALL();
        //跳跃代码
        JumpCheck();
        //攻击动画暂停
        AnimatorSpeed();
    }
    // Update is called once per frame
    void Update()
    {
        //移动端输入
        Mobile_JoyInput();
        //转身
        CheckMovementDirection(RLmove.x);
        //动画
        UpdateAnimation();
        //状态
        State();
        //攻击动画
        SwordAttack();
    }
    void Mobile_JoyInput()
    {
        RLmove = new Vector2(Mobile_Joy.Horizontal, Mobile_Joy.Vertical);
    }
    void State()
    {
        //轻功检测
        if (JumpCount <= 0)
        {
            CanJump = false;
        }
        else
        {
            CanJump = true;
        }
        if (isOnGround)
        {
            isJump = false;
        }
    }

    //转身检测
    void CheckMovementDirection(float RL)
    {
        if (isFacingRight && RL < 0f)
        {
            Flip();
        }
        else if (!isFacingRight && RL > 0f)
        {
            Flip();
        }
    }
    //移动
    void Movement(Vector2 RL)
    {
        if (RL.x > 0f)
        {
            anim.SetBool("iswalk", true);
            // Target x speed is Movespeed * fixedDeltaTime * 60; with Movespeed 4 and a 0.02 s
            // step that is 4 * 0.02 * 60 = 4.8 units per second. Only x is smoothed, and y is
            // copied through so jumps and falls are untouched.
            this.rb.velocity = new Vector2(Mathf.SmoothDamp(this.rb.velocity.x, Movespeed * fixedDeltaTime * 60f, ref VElocityX, AcceleraTime), this.rb.velocity.y);
        }
        else if (RL.x < 0f)
        {
            anim.SetBool("iswalk", true);
            this.rb.velocity = new Vector2(Mathf.SmoothDamp(this.rb.velocity.x, Movespeed * fixedDeltaTime * 60f * -1f, ref VElocityX, AcceleraTime), this.rb.velocity.y);
        }
        else if (RL.x == 0f)
        {
            anim.SetBool("iswalk", false);
            // A stick at exactly zero eases to a stop using DcceleraTime instead of AcceleraTime.
            this.rb.velocity = new Vector2(Mathf.SmoothDamp(this.rb.velocity.x, 0f, ref VElocityX, DcceleraTime), this.rb.velocity.y);
        }
    }
    //转身
    void Flip()
    {
        facingDirction *= -1;
        isFacingRight = !isFacingRight;
        // Turning 180 degrees about y also flips transform.right.x, which mirrors the ground box
        // offset in OnGround and OnDrawGizmos.
        transform.Rotate(0f, 180f, 0f);
    }
    //地面检测
    bool OnGround()
    {
        // The box centre is offset by RedXOffset along the facing direction and by RedYOffset
        // upward. Any collider on GroundLayerMask inside it counts as ground and refills JumpCount
        // to 2 on every physics step it overlaps.
        if (Physics2D.OverlapBox(new Vector2(transform.position.x + (RedXOffset * transform.right.x), transform.position.y + RedYOffset), new Vector2(RedXSize, RedYSize), 0f, GroundLayerMask) != null)
        {
            JumpCount = 2;
            return true;
        }
        else
        {
            return false;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(new Vector2(transform.position.x + (RedXOffset * transform.right.x), transform.position.y + RedYOffset), new Vector2(RedXSize, RedYSize));
    }
    public void GetHit(float damage)
    {
        // Health drops by a quarter of the damage, e.g. 0.4 removes 0.1; zero damage changes
        // nothing and plays no hurt animation.
        this.health = this.health - (damage * 0.25f);
        if (damage != 0.0f)
        {
            // The integer overload excludes the upper bound, so index is 1 or 2 with equal odds.
            int index = Random.Range(1, 3);
            if (index == 1)
            {
                anim.SetTrigger("hurt1");
            }
            else if (index == 2)
            {
                anim.SetTrigger("hurt2");
            }
        }
    }

    //跳跃代码
    private void JumpCheck()
    {
        if (CanJump && JumpHasInput)
        {
            // This branch clears JumpHasInput, so the next branch cannot also fire in the same
            // step; one press spends one jump, the first from the ground and the second in the
            // air.
            if (JumpHasInput && !isJump && JumpCount > 0)
            {
                JumpCount--;
                JumpHasInput = false;
                this.rb.velocity = new Vector2(this.rb.velocity.x, JumpingSpeed);
                isJump = true;
            }
            if (JumpHasInput && isJump && JumpCount > 0)
            {
                JumpCount--;
                JumpHasInput = false;
                this.rb.velocity = new Vector2(this.rb.velocity.x, JumpingSpeed);
                isJump = true;
            }
            // Reached right after the last jump is spent, so the dust appears at the second jump,
            // JumpDust units above the character.
            if (JumpCount == 0)
            {
                //消耗尘埃特效
                Prefab_Pool.instance.GetFormPool_JumpDust(new Vector2(transform.position.x , transform.position.y + JumpDust));
            } 
        }

    }
    void UpdateAnimation()
    {
        anim.SetBool("isGround", isOnGround);
        anim.SetFloat("Y", rb.velocity.y);
    }
    
    private void FALL()
    {
        if (rb.velocity.y < 0)
        {
            // Adds gravity scaled by FallMultiplier - 1 while moving down; with gravity.y at
            // -9.81, FallMultiplier 2.5 and a 0.02 s step, y velocity loses a further 0.29 each
            // step.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (FallMultiplier - 1) * Time.fixedDeltaTime;//下坠
        }
    }
    private void SwordAttack()
    {

        if (isAttack)
        {
            // Runs every frame while attack is held, so the next hit's trigger is set as soon as
            // the animator reaches idle or run, Attack1_2 or Attack2_3; in any other state nothing
            // is queued.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle") || anim.GetCurrentAnimatorStateInfo(0).IsName("run"))
            {
                anim.SetTrigger("attack1");
            }
            else if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack1_2"))
            {
                anim.SetTrigger("attack2");
            }
            else if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack2_3"))
            {
                anim.SetTrigger("attack3");
            }
        }
    }

    //残影攻击动画暂停
    private void AnimatorSpeed()
    {
        if (isChangAnimatorSpeed) 
        {
            // Steps of 0.15 per physics step take speed from 1 to 0 in 7 steps; recovery uses 0.18
            // and takes 6 steps from 0 back to 1.
            anim.speed = Mathf.MoveTowards(anim.speed, 0f, 0.15f);   
        }
        else
        {
            if(anim.speed != 1f && !isChangAnimatorSpeed)
            {                      
                anim.speed = Mathf.MoveTowards(anim.speed, 1f, 0.18f);
            }
        } 
    }
    //冲刺攻击状态
    private void AttackRun()
    {
        // With Movespeed at 0, Movement's target velocity is 0, so the character glides to a stop
        // until Clound_Anim_idle or a button sets it again.
        Movespeed = 0f;
    }
}
