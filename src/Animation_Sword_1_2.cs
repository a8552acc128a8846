/*
 * Runs on the player's attack states. Entering clears the attack flags, drops move speed to 0.5,
 * and then by inspector flag either clears "attack3_sword" or pushes the player toward dash speed.
 * Each update, if a foot attack was requested during the state, it fires the trigger that chains
 * to the next move.
 */
using UnityEngine;

public class Animation_Sword_1_2 : StateMachineBehaviour
{
    //刚体
    public Rigidbody2D rb;
    
    //预设值为了避免混淆，需要赋予
    [SerializeField]
    [Header("每一个预设值")]
    public bool isAttack_Sword3;
    public bool isRiot_DashAttack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerController.instance.isAttack_Foot = false;
        PlayerController.instance.Movespeed = 0.5f;
        PlayerController.instance.isAttack = false;

        if (animator.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_2_3"))
        {
            PlayerController.instance.FootButton.SetActive(false);
        }

        if (isAttack_Sword3 == true)
        {
            animator.SetBool("attack3_sword", false);
        }
        else if (isRiot_DashAttack == true)
        {
            // SmoothDamp runs only once, on entering, so velocity takes a single damped step
            // toward 120, or toward -120 when facingDirction is anything but 1; VElocityX holds
            // the damping state between calls.
            rb = GameObject.Find("Player").GetComponent<Rigidbody2D>();

            if (PlayerController.instance.facingDirction != 1)
            {
                rb.velocity = new Vector2(Mathf.SmoothDamp(rb.velocity.x, -120, ref PlayerController.instance.VElocityX, (PlayerController.instance.AcceleraTime)), rb.velocity.y);
            }
            else
            {
                rb.velocity = new Vector2(Mathf.SmoothDamp(rb.velocity.x, 120, ref PlayerController.instance.VElocityX, (PlayerController.instance.AcceleraTime)), rb.velocity.y);

            }
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // isAttack_Foot is cleared on entering, so only a press made during this state chains, and
        // the current state can match at most one of these names per update.
        if (PlayerController.instance.isAttack_Foot == true)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_1_2"))
            {
                animator.SetTrigger("attack1_Foot");
            }            
        }
        if (PlayerController.instance.isAttack_Foot == true)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_1_2"))
            {
                animator.SetTrigger("attack2_Foot");
            }
        }

        if (PlayerController.instance.isAttack_Foot == true)
        {

            if (animator.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_2_Dash"))
            {
                animator.SetTrigger("attack_Riot_Dash");              
            }          
        }
    }
}
