/*
 * Player attack hitbox. On contact with an Enemy-tagged collider, it reads the player's base-layer
 * animator state and applies that move's damage, sound, pooled VFX, camera impulse and a short
 * hit-stop. Riot and foot moves are matched only while SwordState is false, sword moves only while
 * it is true, and the Axeing check runs in either mode. When the object is enabled with no enemy
 * contact yet, InAirAttack plays the move's whiff sound instead. isAttack links the two paths: it
 * is set on enemy entry and cleared by any trigger exit.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using Cinemachine;

public class Player_Hit : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last instance to wake wins.
    /// </summary>
    public static Player_Hit instance;
    [Header("人物状态")]
    public GameObject player;
    Animator PlayerAnim;
    public float HitStop_AS;
    public bool isAttack;
    /// <summary>
    /// Impulse source used for camera shake on the heavier hits.
    /// </summary>
    public CinemachineCollisionImpulseSource MyInpulse;
    private void Awake()
    {
        instance = this;
        // The player object must carry the Animator that every state check here reads; Awake runs
        // before the first OnEnable, so it is ready there.
        PlayerAnim = player.GetComponent<Animator>();
        isAttack = false;
    }
    

    private void OnEnable()
    {
        // isAttack is false here unless an enemy entry set it and no exit has cleared it since.
        if (!isAttack)
        {
            InAirAttack();
        }
        
    }
    private void OnTriggerEnter2D(Collider2D co)
    {
        if (co.gameObject.CompareTag("Enemy"))
        {
            
            // Set on every enemy entry, before the state checks, and cleared by the next
            // OnTriggerExit2D of any collider.
            isAttack=true;
            if (!PlayerController.instance.SwordState)
            {
                if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_1"))
                {
                    
                    Prefab_Pool.instance.GetFormPool_Riot1VFX(co.transform.position);
                    // Hit-stop: speed 0 freezes the player's animation.
                    // PlayerController.AnimatorSpeed raises it back by 0.18 per physics step while
                    // isChangAnimatorSpeed is false, and AnimPlay clears that flag after the
                    // Invoke delay.
                    PlayerAnim.speed = 0;
                    // Damage rises along the chain: Riot 0.1, 0.15 and 0.25, dash 0.1, foot 0.1
                    // and 0.35; sword 0.1, 0.2 and 0.3; Axeing 0.6.
                    co.GetComponent<IDamageable>().GetHit(0.1f);
                    Invoke("AnimPlay",0.1f);
                    AudioManage.RiotFX_Music("RT1");
                }
               else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_2"))
                {
                    AudioManage.RiotFX_Music("RT2");
                    PlayerAnim.speed = 0;
                    co.GetComponent<IDamageable>().GetHit(0.15f);
                    Invoke("AnimPlay", 0.1f);
                    Prefab_Pool.instance.GetFormPool_Riot2VFX(co.transform.position);
                }
               else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_3"))
                {
                    AudioManage.RiotFX_Music("RT3");
                    PlayerAnim.speed = 0;
                    co.GetComponent<IDamageable>().GetHit(0.25f);
                    Invoke("AnimPlay", 0.15f);
                    // Stronger moves also fire the impulse, which gives a camera shake.
                    MyInpulse.GenerateImpulse();
                    Prefab_Pool.instance.GetFormPool_Riot3VFX(co.transform.position);
                }
                else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_Dash1"))
                {
                    AudioManage.RiotFX_Music("RT_Dash");
                    PlayerAnim.speed = 0;
                    co.GetComponent<IDamageable>().GetHit(0.1f);
                    Invoke("AnimPlay", 0.15f);
                    MyInpulse.GenerateImpulse();
                    Prefab_Pool.instance.GetFormPool_Riot1VFX(co.transform.position);
                }
                else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_1"))
                {
                    // The first foot kick has no hit-stop; it only damages, shakes the camera and
                    // spawns VFX.
                    AudioManage.RiotFX_Music("FT1");
                    co.GetComponent<IDamageable>().GetHit(0.1f);
                    MyInpulse.GenerateImpulse();
                    Prefab_Pool.instance.GetFormPool_Riot2VFX(co.transform.position);
                }
                else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_2"))
                {
                    AudioManage.RiotFX_Music("FT2");
                    PlayerAnim.speed = 0;
                    co.GetComponent<IDamageable>().GetHit(0.35f);
                    Invoke("AnimPlay", 0.1f);
                    MyInpulse.GenerateImpulse();
                    Prefab_Pool.instance.GetFormPool_Riot2VFX(co.transform.position);
                }
            }

             //剑攻击--------------------------
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack-sword-1"))
            {
                AudioManage.SwordFX_Music("SW1");
                co.GetComponent<IDamageable>().GetHit(0.1f);
                Prefab_Pool.instance.GetFormPool_Sword1VFX(co.transform.position);
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_sword_2"))
            {
                AudioManage.SwordFX_Music("SW2");
                co.GetComponent<IDamageable>().GetHit(0.2f);
                Prefab_Pool.instance.GetFormPool_Sword2VFX(co.transform.position);
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack-sword-3"))
            {
                AudioManage.SwordFX_Music("SW3");
                PlayerAnim.speed = 0;
                co.GetComponent<IDamageable>().GetHit(0.3f);
                Invoke("AnimPlay", 0.1f);
                MyInpulse.GenerateImpulse();
                Prefab_Pool.instance.GetFormPool_Sword3VFX(co.transform.position);
            }
            // A separate if rather than part of the chain, so Axeing is checked in both modes; its
            // state name differs from all those above, so it never doubles a hit.
            if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("Axeing"))
            {
                AudioManage.SwordFX_Music("SW3");
                PlayerAnim.speed = 0;
                co.GetComponent<IDamageable>().GetHit(0.6f);
                Invoke("AnimPlay", 0.16f);
                MyInpulse.GenerateImpulse();
                Prefab_Pool.instance.GetFormPool_AxeBlood_VFX(co.transform.position);
            }
            
        }
    }

    private void InAirAttack()
    {
        // Uses the same state-to-sound mapping as the hit chain but with the "Air" or later sword
        // keys; the !isAttack tests repeat OnEnable's guard.
        if (!PlayerController.instance.SwordState)
        {
            if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_1")&&!isAttack)
            {

                AudioManage.RiotFX_Music("RT_Air1");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_2") && !isAttack)
            {
                AudioManage.RiotFX_Music("RT_Air2");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_3") && !isAttack)
            {
                AudioManage.RiotFX_Music("RT_Air3");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_Dash1") && !isAttack)
            {
                AudioManage.RiotFX_Music("RT_Dash_Air");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_1") && !isAttack)
            {
                AudioManage.RiotFX_Music("FT_Air1");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_2") && !isAttack)
            {
                AudioManage.RiotFX_Music("FT_Air2");
            }
        }
        else
        {
            if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack-sword-1") && !isAttack)
            {
                AudioManage.SwordFX_Music("SW4");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_sword_2") && !isAttack)
            {
                AudioManage.SwordFX_Music("SW5");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack-sword-3") && !isAttack)
            {
                AudioManage.SwordFX_Music("SW6");
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Clears the flag for any collider leaving, not only enemies.
        isAttack = false;
    }
    //播放动画结束
    void AnimPlay()
    {
        // Invoked by name after each hit-stop delay, so renaming it breaks every Invoke call
        // above.
        PlayerController.instance.isChangAnimatorSpeed = false;
    }
}
