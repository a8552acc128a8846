/*
 * Runs on the player's hurt animator state: while it plays, the player is held still and the
 * vignette climbs toward 0.437, and isHurting keeps PlayerController from fading it out until the
 * state exits.
 */
using UnityEngine;

public class Animation_hurt : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerController.instance.isHurting = true;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerController.instance.rb.velocity = new Vector2(0f, 0f);
        
        if (PlayerController.instance.HurtLight.intensity.value != 0.437f)
        {
            // At 2 per second, going from 0 to 0.437 takes about 0.22 s; MoveTowards lands exactly
            // on the target, so the inequality then turns false.
            PlayerController.instance.HurtLight.intensity.value = Mathf.MoveTowards(PlayerController.instance.HurtLight.intensity.value, 0.437f, 2 * Time.deltaTime);
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerController.instance.isHurting = false;
    }
}
