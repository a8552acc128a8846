using UnityEngine;
/// <summary>
/// This sets Clound's Movespeed on state entry, and only the first set flag applies.
/// </summary>
public class Clound_Anim_idle : StateMachineBehaviour
{
    public bool isidle;
    public bool isRunAttack;
    public bool isHurt;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (isidle)
        {
            Clound.instance.Movespeed = 4f;
        }
        else if (isRunAttack)
        {
            Clound.instance.Movespeed = 6f;
        }
        else if (isHurt)
        {
            Clound.instance.Movespeed = 1f;
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (isRunAttack)
        {
            // The run-attack speed of 6 lasts only while this state runs.
            Clound.instance.Movespeed = 4f;
        }
    }
}
