/*
 * While the shared FSM parameter B equals 7, each update freezes this animator, unless A is set,
 * which restores normal speed.
 */
using UnityEngine;

public class Animation_Devil_Enemy : StateMachineBehaviour
{
    //追踪判断
    public bool A;

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FSM.instance.parameter.B == 7)
        {
            Debug.Log("测试");
            animator.speed = 0;

            if (A)
            {
                animator.speed = 1;
            }              
        }
    }
}
