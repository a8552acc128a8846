/*
 * On entering the state, idle hides the player's foot button and sets move speed 4; otherwise down
 * stops movement, and idle wins when both are set.
 */
using UnityEngine;

public class Animation_Idle : StateMachineBehaviour
{
    public bool idle;

    public bool down;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (idle == true)
        {
            PlayerController.instance.FootButton.SetActive(false);

            PlayerController.instance.Movespeed = 4f;
        }
        else if (down == true)
        {
            PlayerController.instance.Movespeed = 0;
        }
    }
}
