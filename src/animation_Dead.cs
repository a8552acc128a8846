using UnityEngine;

/// <summary>
/// Retags the player while the dead state plays, so anything matching "Player" by tag ignores it.
/// </summary>
public class animation_Dead : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerController.instance.tag = "PlayerRoll";
    }


    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Restores the tag on leaving the state, so revive makes the player targetable again.
        PlayerController.instance.tag = "Player";
    }


}
