/*
 * Drives the player's roll. Entering the state retags the player "PlayerRoll" and gives one
 * impulse along its facing, and leaving restores "Player". Each update works out the showing frame
 * and, through a flag relay, spawns one shadow from Prefab_Pool per frame index from 0 to 6.
 * RollShadow_Prefab finds the player by that roll tag.
 */
using UnityEngine;

public class Animation_Roll : StateMachineBehaviour
{
    public static Animation_Roll instance;

    public float speed;

    /// <summary>
    /// Frame count of the current clip: its length divided by the time of one frame, e.g. 0.5 s at
    /// 14 fps gives 7.
    /// </summary>
    private float A;
    /// <summary>
    /// Frame index within the current loop: with A = 7, normalizedTime 0.5 gives floor(3.5) = 3,
    /// and 1.2 gives 8 % 7 = 1, so the count restarts on each loop.
    /// </summary>
    public float B;

    //判断卡帧投胎
    public bool C1, C2, C3, C4, C5, C6, C7;

    public float animationNortime,FirstCurrent,AfterCurrent;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Bullets and javelins only hurt objects tagged "Player", so they pass over the player
        // while this tag is set.
        PlayerController.instance.tag = "PlayerRoll";

        PlayerController.instance.rb.AddForce(PlayerController.instance.transform.right * speed, ForceMode2D.Impulse);
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        A = (animator.GetCurrentAnimatorClipInfo(0)[0].clip.length / (1 / animator.GetCurrentAnimatorClipInfo(0)[0].clip.frameRate));
        B = (int)((Mathf.Floor(A * animator.GetCurrentAnimatorStateInfo(0).normalizedTime)) % A);

        // C1 to C7 form a relay in which one flag is meant to be true: each frame index spawns a
        // shadow and hands on to the next flag, and C7 hands back to C1. If all start false, no
        // shadow ever spawns.
        if (B == 0 && C1)
        {
            FirstCurrent = animationNortime;

            Prefab_Pool.instance.GetFormPool_Shadow();

            AfterCurrent = animationNortime + 0.01f;

            if (FirstCurrent != AfterCurrent)
            {
                C1 = false;
                C2 = true;
            }
        }
        else if (B == 1 && C2)
        {
            FirstCurrent = animationNortime;

            Prefab_Pool.instance.GetFormPool_Shadow();

            AfterCurrent = animationNortime + 0.01f;

            if (FirstCurrent != AfterCurrent)
            {
                C2 = false;
                C3 = true;
            }
        }
        else if (B == 2 && C3)
        {
            FirstCurrent = animationNortime;

            Prefab_Pool.instance.GetFormPool_Shadow();

            AfterCurrent = animationNortime + 0.01f;

            if (FirstCurrent != AfterCurrent)
            {
                C3 = false;
                C4 = true;
            }
        }
        else if (B == 3 && C4)
        {
            FirstCurrent = animationNortime;

            Prefab_Pool.instance.GetFormPool_Shadow();

            AfterCurrent = animationNortime + 0.01f;

            if (FirstCurrent != AfterCurrent)
            {
                C4 = false;
                C5 = true;
            }
        }
        else if (B == 4 && C5)
        {
            FirstCurrent = animationNortime;

            Prefab_Pool.instance.GetFormPool_Shadow();

            AfterCurrent = animationNortime + 0.01f;

            if (FirstCurrent != AfterCurrent)
            {
                C5 = false;
                C6 = true;
            }
        }
        else if (B == 5 && C6)
        {
            FirstCurrent = animationNortime;

            Prefab_Pool.instance.GetFormPool_Shadow();

            AfterCurrent = animationNortime + 0.01f;

            if (FirstCurrent != AfterCurrent)
            {
                C6 = false;
                C7 = true;
            }
        }
        else if (B == 6 && C7)
        {
            FirstCurrent = animationNortime;

            Prefab_Pool.instance.GetFormPool_Shadow();

            AfterCurrent = animationNortime + 0.01f;

            if (FirstCurrent != AfterCurrent)
            {
                C7 = false;
                C1 = true;
            }
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerController.instance.tag = "Player";
    }
}
