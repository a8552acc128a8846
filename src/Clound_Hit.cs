/*
 * Handles the player's weapon hit box. When a trigger collider tagged Enemy enters, it reads the
 * current base-layer state of the player's Animator to choose the sound, damage, hit-stop and
 * pooled blood or slash effect. isAttack marks that an enemy has been struck since the last
 * trigger exit, and OnEnable plays a swing sound only while it is clear. Hit-stop freezes the
 * animator by setting its speed to 0 and schedules AnimPlay, which clears Clound's
 * isChangAnimatorSpeed so that Clound.AnimatorSpeed eases the speed back up.
 */
using UnityEngine;
using Cinemachine;

public class Clound_Hit : MonoBehaviour
{
    public static Clound_Hit instance;
    [Header("人物状态")]
    public GameObject player;
    private Animator PlayerAnim;
    public float HitStop_AS;
    public bool isAttack;
    //震动
    public CinemachineCollisionImpulseSource MyInpulse;
    void Awake()
    {
        instance = this;
        // player must be assigned in the Inspector before Awake, because its Animator is fetched
        // here.
        PlayerAnim = player.GetComponent<Animator>();
        isAttack = false;
    }
    void OnEnable()
    {
        if (!isAttack)
        {
            InAirAttack();
        }

    }

    void OnTriggerEnter2D(Collider2D co)
    {
        if (co.gameObject.CompareTag("Enemy"))
        {
            //判断只能触发一次特效等组件
            isAttack = true;
            //冲刺攻击
            if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("AddAttack"))
            {
                AudioManage.SwordFX_Music("SW3");
                PlayerAnim.speed = 0f;
                // The enemy must carry an IDamageable component; damage is 0.6 for the dash and
                // 0.3 for the jump dash.
                co.GetComponent<IDamageable>().GetHit(0.6f);//敌人受击伤害
                // AnimPlay is called by name after 0.16 s; Attack3 uses a shorter 0.1 s hit-stop.
                Invoke("AnimPlay", 0.16f);
                MyInpulse.GenerateImpulse();//震动效果
                Prefab_Pool.instance.GetFormPool_AxeBlood_VFX(co.transform.position);
            }
            //冲刺跳跃攻击
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("JumpToAttack"))
            {
                AudioManage.SwordFX_Music("SW3");
                PlayerAnim.speed = 0f;
                co.GetComponent<IDamageable>().GetHit(0.3f);//敌人受击伤害
                Invoke("AnimPlay", 0.16f);
                MyInpulse.GenerateImpulse();//震动效果
                Prefab_Pool.instance.GetFormPool_AxeBlood_VFX(co.transform.position);
            }
            //Z人物猴三刀
            if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack1"))
            {
                AudioManage.SwordFX_Music("SW1");
                co.GetComponent<IDamageable>().GetHit(0.1f);//敌人受击伤害
                Prefab_Pool.instance.GetFormPool_Sword1VFX(co.transform.position);
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack2"))
            {
                AudioManage.SwordFX_Music("SW2");
                co.GetComponent<IDamageable>().GetHit(0.2f);//敌人受击伤害
                Prefab_Pool.instance.GetFormPool_Sword2VFX(co.transform.position);
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack3"))
            {
                AudioManage.SwordFX_Music("SW3");
                PlayerAnim.speed = 0f;
                co.GetComponent<IDamageable>().GetHit(0.3f);//敌人受击伤害
                Invoke("AnimPlay", 0.1f);
                MyInpulse.GenerateImpulse();//震动效果
                Prefab_Pool.instance.GetFormPool_Sword3VFX(co.transform.position);
            }


        }

    }
    void InAirAttack()
    {
        // Every check repeats !isAttack, so after a connecting hit no swing sound plays until
        // OnTriggerExit2D clears the flag.
        if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack1") && !isAttack)
        {
            AudioManage.SwordFX_Music("SW4");
        }
        else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack2") && !isAttack)
        {
            AudioManage.SwordFX_Music("SW5");
        }
        else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack3") && !isAttack)
        {
            AudioManage.SwordFX_Music("SW6");
        }
        else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("AddAttack") && !isAttack)
        {
            AudioManage.SwordFX_Music("SW6");
        }   
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        // Any collider leaving, tagged or not, clears the flag.
        isAttack = false;
    }
    private void AnimPlay()
    {
        Clound.instance.isChangAnimatorSpeed = false;
    }
}
