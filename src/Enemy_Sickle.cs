/*
 * Sickle boss run by timed coroutines. Frame 5 of its attack with isSkilling set freezes it and
 * spawns a clone, and 3 seconds later Flashing teleports it and starts Skill. Skill leads into
 * Run_fall: a run to fallPos, a jump, a wait until the shadow object is destroyed, then a fall
 * into phase 1. Cast switches to phase 2 after 7 seconds, and phase 2 starts Attack_Flash, a
 * charged dash that re-arms itself. The clip frame B from FixedUpdate is read by the coroutines,
 * the trigger checks and the clones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Sickle : MonoBehaviour, IDamageable 
{
    /// <summary>
    /// Set in Start; clones use it to cut the boss's health and set isDead.
    /// </summary>
    public static Enemy_Sickle instance;

    private Animator anim;

    /// <summary>
    /// A is the current clip's frame count and B its frame index, worked out as in Animation_Roll.
    /// </summary>
    public float A, B;

    //移动速度
    public float Speed, health;
    //攻击范围
    public float AttackRange;
    //闪烁速度
    public float Flash_Speed;
    //削减伤害
    public float Defend;
    //玩家
    public Transform Player;
    //技能
    public bool isSkilling;
    //死亡
    public bool isDead;
    //是否触地
    public bool isOnGround;
    //阶段2
    public bool Stateing_1;
    //阶段3
    public bool Stateing_2;

    //刚体
    private Rigidbody2D rb;

    //触地判断
    public Transform groundCheck;
    public float groundCheckRadius;
    //武器闪烁判断
    public float FlashX;

    public LayerMask GroundLayerMask;
    public Vector3 fallPos, Top;

    //玩家影子检测
    public GameObject Player_shadow;
    //碎石
    public GameObject Stone_enemy;
    //技能危险区
    public GameObject Evlote;
    //危险区对位线
    public GameObject Line;
    public GameObject enemy_bar;
    //二段预设体
    public GameObject DoubleCast_Prefab, SkillVFX_Prefab;
    //桥机关
    public GameObject Brige;
    //碰撞框
    public BoxCollider2D box;
    //更新血量
    public Image HP;

    //描边材质
    [Header("描边材质")]
    public float OutLineFloat;
    public Material OutLineMat;
    public bool isChangeMatFloat;

    [Header("传送门")]
    public Animator Protal;

    private void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        instance = this;
    }

    private void FixedUpdate()
    {
        if (isChangeMatFloat == true)
        {
            // The thickness moves by at most 0.02 per physics step, so going from 0 to 0.75 takes
            // about 38 steps.
            OutLineMat.SetFloat("_OutLineThickness", Mathf.MoveTowards(OutLineMat.GetFloat("_OutLineThickness"), OutLineFloat, 0.02f));
        }

        A = (anim.GetCurrentAnimatorClipInfo(0)[0].clip.length / (1 / anim.GetCurrentAnimatorClipInfo(0)[0].clip.frameRate));
        B = (int)((Mathf.Floor(A * anim.GetCurrentAnimatorStateInfo(0).normalizedTime)) % A);


        if (Stateing_1)
        {
            // Turns the boss 180 degrees about Y whenever the player is to its left.
            if (Player.position.x < transform.position.x)
            {
                transform.localEulerAngles = new Vector2(0, 180);
            }
            else
            {
                transform.localEulerAngles = new Vector2(0, 0);
            }
        }


        // The animator gets the previous step's ground reading, because isOnGround is refreshed
        // only at the end of this method.
        anim.SetBool("isGround", isOnGround);

        // A killed clone raises isDead; resetting the speed undoes a freeze, and clearing the flag
        // fires Dead once per kill.
        if (isDead == true)
        {
            anim.speed = 1;
            anim.SetTrigger("Dead");
            isDead = false;
        }

        isOnGround = OnGround();
    }

    public void GetHit(float damage)
    {
        // Defend scales incoming damage: with 0.1, a hit of 1 removes 0.1.
        health -= damage * Defend;
        anim.SetTrigger("ishurt");

        if (enemy_bar.activeSelf == false)
        {
            enemy_bar.SetActive(true);
        }
        if (damage != 0)
        {
            // Health goes straight into fillAmount, so the bar reads it as a fraction with 1 as
            // full.
            HP.fillAmount = health;
        }

        if (health < 0.1)
        {
            health = 0;
            enemy_bar.SetActive(false);
            anim.SetTrigger("Dead");
        }
    }

    //判断是否触地
    private bool OnGround()
    {
        if (Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, GroundLayerMask) != null)
        {
            return true;
        }
        return false;
    }

    //观察装备碰撞范围
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(groundCheck.position, groundCheckRadius);
    }

    //拿到玩家位置
    private void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("Player") || co.CompareTag("PlayerRoll"))
        {
            // Player is refreshed here on contact under either tag; facing, Flashing and
            // Attack_Flash read it later.
            Player = co.transform;

            if (Vector2.Distance(transform.position, Player.position) < AttackRange || isSkilling)
            {
                anim.SetTrigger("attack");
            }
        }
    }

    private void OnDestroy()
    {
        if (health <= 0)
        {
            Protal.SetBool("isopen", true);
            CheckPoint.instance.BoosDead = true;
            Destroy(gameObject);
        }
    }

    private void OnTriggerStay2D(Collider2D co)
    {
        if (co.CompareTag("Player") || co.CompareTag("PlayerRoll"))
        {
            // Clearing isSkilling keeps later stays from freezing the boss and spawning the clone
            // again.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("attack") && (B) == 5 && isSkilling)
            {
                anim.speed = 0;
                Prefab_Pool.instance.GetFormPool_Sickle(new Vector2(-19.33f, -0.98f), true);
                Invoke("Flashing", 3);
                isSkilling = false;
            }
            else if (Stateing_1 && Vector2.Distance(transform.position, co.transform.position) < 10)
            {
                anim.SetTrigger("attack");
            }
            else if (Stateing_2 && Vector2.Distance(transform.position, co.transform.position) < 10)
            {
                // Stateing_2 is cleared so the dash starts only once; Attack_Flash sets it again
                // when it is done.
                StartCoroutine(Attack_Flash());
                Stateing_2 = false;
            }
        }
    }

    private void Flashing()
    {
        // Skill starts even when the boss is in "death" or "idle_hurt" and is not moved.
        StartCoroutine(Skill());

        // A player inside this x band gets the boss placed 0.75 to its left; anywhere else, the
        // boss goes to x = -20.
        if (Player.position.x <= -19.32f && Player.position.x >= -22.4f)
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("death"))
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle_hurt"))
                {
                    transform.position = new Vector3(Player.position.x - 0.75f, transform.position.y, transform.position.z);
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    anim.speed = 1;
                }
            }
        }
        else
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("death"))
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle_hurt"))
                {
                    transform.position = new Vector3(-20, transform.position.y, transform.position.z);
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    anim.speed = 1;
                }
            }
        }
    }

    //技能帧开始
    private IEnumerator Skill()
    {
        // Counting the 3 s before Flashing, the Skill trigger fires 5.5 s after the freeze and the
        // run starts at 7 s.
        yield return new WaitForSeconds(2.5f);
        anim.SetTrigger("Skill");
        StartCoroutine(Run_fall(fallPos));
        StopCoroutine(Skill());
    }

    //阶段1动画编排
    private IEnumerator Run_fall(Vector3 target)
    {
        yield return new WaitForSeconds(1.5f);

        anim.SetBool("isrun", true);

        //移动
        Brige.SetActive(false);
        // MoveTowards lands exactly on the target, so the exact comparison ends the loop, provided
        // Speed is above 0.
        while (transform.position.x != target.x)
        {
            transform.position = Vector2.MoveTowards(new Vector2(transform.position.x, transform.position.y), new Vector2(target.x, transform.position.y), Speed * Time.deltaTime);
            yield return 0;
        }

        box.offset = new Vector2(-8, -0.25f);

        anim.SetBool("isrun", false);

        //跳起来
        anim.SetTrigger("Skill");
        yield return new WaitForSeconds(0.7f);
        anim.SetTrigger("Dead");
        anim.SetBool("isidle_hurt", true);

        Player_shadow.SetActive(true);

        //危险区
        Evlote.SetActive(true);

        // The Unity null check turns true only after Player_shadow is destroyed; deactivating it
        // does not end this wait.
        while (Player_shadow != null)
        {
            yield return 0;
        }

        anim.SetBool("isidle_hurt", false);

        //掉下来
        yield return new WaitForSeconds(0.7f);
        anim.SetTrigger("Dead");
        // The landing hit goes through GetHit, so Defend scales its 2 damage and it can kill the
        // boss.
        GetHit(2f);
        enemy_bar.SetActive(true);
        anim.SetBool("isidle_hurt", true);
        anim.SetBool("isidle_hurt", false);
        Stateing_1 = true;

        //技能结束

        StartCoroutine(Cast());
        StopCoroutine(Run_fall(target));
    }

    //二阶段计时器
    private IEnumerator Cast()
    {
        yield return new WaitForSeconds(7);
        Stateing_1 = false;
        Stateing_2 = true;
        StopCoroutine(Cast());
    }

    private IEnumerator Flash_Shadow()
    {
        Vector3 Pos = Player.position;

        // Stops when the boss reaches the same point Attack_Flash moves it to; both read
        // Player.position in the same frame, because StartCoroutine runs this up to its first
        // yield at once.
        while (transform.position.x != Pos.x + FlashX)
        {
            Prefab_Pool.instance.GetFormPool_Sickle(transform.position, false);
            yield return new WaitForSeconds(0.03f);
        }

        StopCoroutine(Flash_Shadow());
    }

    //阶段3
    private IEnumerator Attack_Flash()
    {
        yield return new WaitForSeconds(1);
        anim.SetTrigger("Skill");
        // Defend is 0.45 while the boss charges and drops to 0.1 once the dash ends.
        Defend = 0.45f;

        yield return new WaitForSeconds(1);
        anim.SetTrigger("attack");

        // Holds the pose on frame 5 of the attack clip while the effect plays, until the effect
        // passes 78% of its length.
        while (B != 5)
        {
            yield return 0;
        }

        anim.speed = 0;

        SkillVFX_Prefab.SetActive(true);
        isChangeMatFloat = true;
        OutLineFloat = 0.75f;

        if (Player.position.x < transform.position.x)
        {
            transform.localEulerAngles = new Vector2(0, 180);
        }
        else
        {
            transform.localEulerAngles = new Vector2(0, 0);
        }


        Animator skillAnimator = SkillVFX_Prefab.GetComponent<Animator>();
        while (skillAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.78f)
        {
            yield return 0;
        }
        SkillVFX_Prefab.SetActive(false);
        OutLineFloat = 0;

        Vector3 Pos = Player.position;
        // FlashX ends the dash 0.75 short of the player on the boss's side: a player at x 5,
        // approached from the left, gives a target of 4.25.
        if (Player.position.x > transform.position.x)
        {
            FlashX = -0.75f;
        }
        else
        {
            FlashX = 0.75f;
        }

        StartCoroutine(Flash_Shadow());



        while (transform.position.x != Pos.x + FlashX)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(Pos.x + FlashX, transform.position.y, transform.position.z),
            Flash_Speed * Time.deltaTime);


            yield return 0;
        }

        anim.speed = 1;
        Stateing_2 = true;
        Defend = 0.1f;
        StopCoroutine(Attack_Flash());
    }

    //枪口出药丸
    private void Double_Cast()
    {
        if (Stateing_1)
        {
            // A Y rotation of 180 gives a quaternion whose y is 1, so this reads the facing set in
            // FixedUpdate.
            if (transform.localRotation.y == 1)
            {
                DoubleCast_Prefab.transform.localEulerAngles = new Vector2(0, 180);
                Instantiate(DoubleCast_Prefab, new Vector3(transform.position.x + 0.58f, transform.position.y + 0.05f, transform.position.z), DoubleCast_Prefab.transform.rotation);
            }
            else
            {
                DoubleCast_Prefab.transform.localEulerAngles = new Vector2(0, 0);
                Instantiate(DoubleCast_Prefab, new Vector3(transform.position.x + 0.58f, transform.position.y + 0.05f, transform.position.z), DoubleCast_Prefab.transform.rotation);
            }
        }

    }
}
