/*
 * Drives the player from a mobile joystick and exposes itself through the static instance that the
 * climb, platform, hit, damage and ad scripts use. Update reads input, turns the body and feeds
 * the animator, including combo triggers picked from the current state name. FixedUpdate moves
 * with SmoothDamp, fades the hurt vignette, checks the ground (refilling two jumps), adds fall
 * gravity, fires jumps and eases the animator speed. When health drops below 0.1, Dead disables
 * the component until AdLoad re-enables it and NotDead resets health and UI.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

// 实现多个接口

public class PlayerController : MonoBehaviour,IDamageable, IPlayerTreaTment
{

    //移动端摇杆
    [SerializeField] [Header("移动端摇杆")]    public Joystick Mobile_Joy;
    public GameObject FootButton;
    public GameObject JoyObject;
  
    //---------------------------------
    [SerializeField] [Header("人物移动类属性")]
    public static PlayerController instance;

    /// <summary>
    /// Joystick vector from the latest frame; x drives walking and facing, and y feeds the "isdown"
    /// float.
    /// </summary>
    public Vector2 RLmove;
    public float AcceleraTime;
    public float DcceleraTime;
    public float Movespeed;
    private float fixedDeltaTime;
    public int facingDirction = 1;
    private bool isFacingRight = true;
    /// <summary>
    /// Velocity state that SmoothDamp carries between calls; Movement and Dead share it, so it has
    /// to persist from step to step.
    /// </summary>
    public float VElocityX;

    //组件
    [Header("人物组件加载")]
    public Animator anim;

    public Rigidbody2D rb;

    //动画状态
    [Header("攻击动画状态")]
    public bool isChangAnimatorSpeed;

    //人物跳跃
    [Header("人物跳跃")]
    public bool CanJump;

    public float JumpingSpeed; //跳跃初速度
    public float FallMultiplier; //降落模糊系数
    public float LowMultiplier;  //人物跳跃系数
    public float JumpFloat;      //设置人物跳跃的浮动范围，方便角色平稳跳跃
    /// <summary>
    /// Held at 2 during each physics step in which the ground box overlaps ground; every jump
    /// spends one, and CanJump follows it.
    /// </summary>
    public int JumpCount;        //跳跃次数
    public bool Jumpressd;
    /// <summary>
    /// Jump request; JumpCheck clears it only when a jump actually fires.
    /// </summary>
    public bool JumpHasInput;    //判断人物是否有跳跃的输入

    public float flySpeed;    //飞行速度

    //人物落地检测
    [Header("触地判断")]
    public float RedXOffset;
    public float RedYOffset;
    public float RedXSize;
    public float RedYSize;
    public LayerMask GroundLayerMask;

    //判断人物当前状态
    [Header("人物当前状态")]
    public bool isDown;

    public bool isWallClimb;
    public bool isTouchWall;
    public bool isOnGround;
    public bool isJump;
    public bool isClimb;
    /// <summary>
    /// Lowered by 0.65 × damage in GetHit, raised unscaled by AddHp, and reset to 1 by NotDead.
    /// </summary>
    public float health;

    //攻击状态
    [Header("攻击状态")]
    public bool isAttack;

    public bool isRolling;
    public bool isAttack_Foot;
    public bool SwordState;
    public bool RiotState;

    //UI面板
    [Header("UI面板")]
    public GameObject DeadUI;

    public GameObject ADButton;

    public float JumpDust;

    [Header("屏幕后处理特效")]
    public Volume VignetteLight;

    public Vignette HurtLight;
    public float JumpHeightMultiplier = 0.5f;
    /// <summary>
    /// Set by the hurt state behaviour; while it is true, FixedUpdate leaves the vignette alone.
    /// </summary>
    public bool isHurting;
    //初始化
    private void Awake()
    {
        // Assigned in Awake so scripts that read instance from their Start already find it; with
        // several players, the last Awake wins.
        instance = this;
    }

    void Start()
    {
        // Relies on the second override in the Volume profile being a Vignette; the as-cast gives
        // null for any other type.
        HurtLight = VignetteLight.profile.components[1] as Vignette;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        // Caches the fixed timestep so Movespeed * fixedDeltaTime * 60 equals Movespeed when physics
        // runs at 60 Hz; at the default 50 Hz it is 1.2 times Movespeed.
        fixedDeltaTime = Time.fixedDeltaTime;
        JumpCount = 0;
    }

    void Update()
    {
        Mobile_JoyInput();
        CheckMovementDirection(RLmove.x);

        UpdateAnimation();
        // CanJump is recomputed here from JumpCount, which FixedUpdate changes, so it can trail
        // the count by a frame.
        State();
    }

    private void FixedUpdate()
    {
        // While climbing, horizontal control stops; PlayerClimb zeroes velocity and gravity
        // instead.
        if (!isClimb)
        {
            Movement(RLmove);
        }

        if (!isHurting && HurtLight.intensity.value != 0)
        {
            // Time.deltaTime inside FixedUpdate is the fixed step, so this fades at 0.25 per
            // second: going from 0.437 to 0 takes about 1.75 s.
            HurtLight.intensity.value = Mathf.MoveTowards(instance.HurtLight.intensity.value, 0, 0.25f * Time.deltaTime);
        }
        // The ground check runs before JumpCheck, so a grounded step refills JumpCount to 2 before
        // a pending jump spends one.
        isOnGround = OnGround();
        FALL();
        JumpCheck();
        AnimatorSpeed();
        
    }

    //移动端输入获取
    private void Mobile_JoyInput()
    {

        RLmove = new Vector2(Mobile_Joy.Horizontal, Mobile_Joy.Vertical);

    }

    //人物横向移动
    private void Movement(Vector2 RL)
    {
        // Only the sign of the stick is used: any positive x, even 0.1, targets full Movespeed,
        // reached over about AcceleraTime; a zero x damps to rest over DcceleraTime.
        if (RL.x > 0)
        {
            anim.SetBool("iswalk", true);
            rb.velocity = new Vector2(Mathf.SmoothDamp(rb.velocity.x, Movespeed * fixedDeltaTime * 60, ref VElocityX, AcceleraTime), rb.velocity.y);
        }
        else if (RL.x < 0)
        {
            anim.SetBool("iswalk", true);
            rb.velocity = new Vector2(Mathf.SmoothDamp(rb.velocity.x, Movespeed * fixedDeltaTime * 60 * -1f, ref VElocityX, AcceleraTime), rb.velocity.y);
        }
        else if (RL.x == 0)
        {
            anim.SetBool("iswalk", false);
            rb.velocity = new Vector2(Mathf.SmoothDamp(rb.velocity.x, 0, ref VElocityX, DcceleraTime), rb.velocity.y);
        }
    }

    //判断朝向
    private void CheckMovementDirection(float RL)
    {
        // A zero input keeps the current facing, and no turn happens while climbing.
        if (isFacingRight && RL < 0)
        {
            if (!isClimb)
            {
                Flip();
            }
        }
        else if (!isFacingRight && RL > 0)
        {
            if (!isClimb)
            {
                Flip();
            }
        }
    }

    //角色翻转
    private void Flip()
    {
        facingDirction *= -1;
        isFacingRight = !isFacingRight;
        // Turning 180° around Y negates transform.right.x, which mirrors the ground box here and
        // the climb probes in PlayerClimb.
        transform.Rotate(0, 180, 0);
    }

    //检测人物是否在地面
    private bool OnGround()
    {
        if (Physics2D.OverlapBox(new Vector2(transform.position.x + RedXOffset * transform.right.x, transform.position.y + RedYOffset),
            new Vector2(RedXSize, RedYSize), 0, GroundLayerMask) != null)
        {
            JumpCount = 2;
            return true;
        }
        else
        {
            
            return false;
        }
    }

    //角色跳跃后的下降
    private void FALL()
    {
        if (rb.velocity.y < 0)
        {
            // Adds gravity × (FallMultiplier − 1) on top of the body's own gravity while falling:
            // with gravity −9.81, FallMultiplier 2.5 and a 0.02 s step, that is about 0.29 m/s
            // more downward speed per step. A FallMultiplier of 1 adds nothing.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (FallMultiplier-1) * Time.fixedDeltaTime;
        }
    }

    //动画
    private void UpdateAnimation()
    {
        anim.SetBool("isGround",isOnGround);
        anim.SetFloat("Y", rb.velocity.y);
        anim.SetBool("Climb", isClimb);
        anim.SetBool("Wall", isTouchWall);
        anim.SetBool("isRiotState", RiotState);
        anim.SetFloat("isdown", RLmove.y);
        SwordAttack();
        RiotAttack();
        HurtState();
    }

    //状态
    private void State()
    {
        if (JumpCount <= 0)
        {
            CanJump = false;
        }else
        {
            CanJump = true;
        }

        if (isOnGround)
        {
            
            isJump = false;
        }
    }

    //受伤状态判断
    private void HurtState()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Axeing")|| anim.GetCurrentAnimatorStateInfo(0).IsName("AXE"))
        {
            // Marks the fall-hurt transition while the base layer plays "Axeing" or "AXE".
            anim.SetBool("isFallHurt", true);
        }
        else
        {
            anim.SetBool("isFallHurt", false);
        }
    }

    //跳跃检查
    private void JumpCheck()
    {
        if (CanJump && JumpHasInput)
        {
            
            // Both branches do the same thing and differ only in isJump, so a jump fires whenever
            // charges remain: from the ground, the count goes 2 → 1 on the first press and 1 → 0
            // on the next press in the air.
            if (JumpHasInput && !isJump &&JumpCount>0)
            {
                JumpCount--;
                JumpHasInput = false;
                rb.velocity = new Vector2(rb.velocity.x, JumpingSpeed);
                isJump = true;
            }
            else
            if (JumpHasInput && isJump && JumpCount > 0)
            {
                JumpCount--;
                JumpHasInput = false;
                rb.velocity = new Vector2(rb.velocity.x, JumpingSpeed);
                isJump = true;
            }
            // Tested after the decrement, so dust spawns on the jump that spends the last charge.
            if (JumpCount == 0)
            {
                Prefab_Pool.instance.GetFormPool_JumpDust(new Vector2(transform.position.x, transform.position.y+JumpDust));
            }
        }
    }
    //创造人物地面的检测框
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;//红色
        Gizmos.DrawWireCube(new Vector2(transform.position.x + RedXOffset * transform.right.x, transform.position.y + RedYOffset),
            new Vector2(RedXSize, RedYSize));
    }

    //剑攻击
    private void SwordAttack()
    {
        //轻微攻击
        if (isAttack && SwordState)
        {
            
            // The combo step is chosen from the base-layer state name: idle or run_sword starts
            // attack 1, attack-sword-1_2 moves to attack 2, and attack_sword_2 sets the attack 3
            // bool. This runs every frame in which isAttack and SwordState hold.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle")||  
                anim.GetCurrentAnimatorStateInfo(0).IsName("run_sword"))
            {
                anim.SetTrigger("attack1_sword");
            }
            else if (anim.GetCurrentAnimatorStateInfo(0).IsName("attack-sword-1_2"))
            {
                anim.SetTrigger("attack2_sword");
            }
            else if (anim.GetCurrentAnimatorStateInfo(0).IsName("attack_sword_2"))
            {
                anim.SetBool("attack3_sword",true);
            }

        }
    }
    //暴躁攻击
    private void RiotAttack()
    {
        //轻微攻击
        if (isAttack && RiotState)
        {
           
            // The Riot chain works the same way: idle starts step 1 and shows FootButton,
            // attack_Riot_1_2 leads to step 2, the 2_3 or foot states lead to step 3, and
            // attack_Riot_3_4 or riot_run lead to the dash.
            if ( anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                FootButton.SetActive(true);
                anim.SetTrigger("attack1_Riot");
            }
            else if ( anim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_1_2") )
            {
                anim.SetTrigger("attack2_Riot");
            }
            else if ( anim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_2_3") || 
                anim.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_1_2") ||
                anim.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_1"))
            {
                anim.SetTrigger("attack3_Riot");
            }
            else if (anim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_3_4") ||
                anim.GetCurrentAnimatorStateInfo(0).IsName("riot_run"))
            {
                anim.SetTrigger("attack_Riot_Dash");
            }
        }
    }
    //动画播放速度
    private void AnimatorSpeed()
    {
        // Each physics step, speed drops 0.15 toward 0 while the flag is set and rises 0.18 toward
        // 1 otherwise: from 1 to 0 takes 7 steps, and 0 back to 1 takes 6. This also undoes the
        // hit-stop freezes that Player_Hit applies.
        if (isChangAnimatorSpeed == true)
        {
            anim.speed = Mathf.MoveTowards(anim.speed, 0, 0.15f);
        }
        else if (anim.speed != 1 && isChangAnimatorSpeed == false)
        {
         anim.speed= Mathf.MoveTowards(anim.speed, 1, 0.18f);
        }
    }
    //受伤
    public void GetHit(float damage)
    {
        // Damage is scaled by 0.65, so a 0.1 hit removes 0.065. Below 0.1, health snaps to 0 and
        // Dead runs; zero damage skips the hurt trigger and the UI update.
        health -= damage*0.65f;
        if (health <0.1)
        {
            health = 0;
            Dead();
            anim.SetBool("dead", true);
        }
        if (damage!= 0) {
            anim.SetTrigger("ishurt");

            UI_manage.instance.UpdateHealth(health);
        }
        
    }
    //增加血量
    public void AddHp(float HP)
    {
        // Healing is not scaled, and zero skips the UI refresh.
        health += HP;
        if (HP != 0)
        {
            UI_manage.instance.UpdateHealth(health);
        }
    }
    //死亡后
    private void Dead()
    {
        RLmove = Vector2.zero;
        ADButton.SetActive(true);
        DeadUI.SetActive(true);
        rb.velocity = new Vector2(Mathf.SmoothDamp(rb.velocity.x, 0, ref VElocityX, DcceleraTime), rb.velocity.y);
        // Disabling stops Update and FixedUpdate, so input, movement and jumps halt;
        // AdLoad.AndroidToUntiy re-enables the component before calling NotDead.
        this.enabled = false;
        JoyObject.SetActive(false);
    }
    //广告死亡后
    public void NotDead()
    {
        // Does not re-enable the component or clear the "dead" bool; AdLoad.AndroidToUntiy does
        // both before calling this. Health 1 goes with both bars filled to 1.
        health = 1;
        UI_manage.instance.HP.fillAmount = 1;
        UI_manage.instance.HP_BK.fillAmount = 1;
        ADButton.SetActive(false);
        DeadUI.SetActive(false);
        JoyObject.SetActive(true);
    }

}
