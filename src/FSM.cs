using UnityEngine;

/// <summary>
/// The enemy state machine; it keeps the current clip's frame count in parameter.A and the current
/// frame in parameter.B for the state behaviours.
/// </summary>
public class FSM : MonoBehaviour
{
    public static FSM instance;
    public Parameter parameter;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        // Computed as Enemy_Sickle computes its own A and B.
        parameter.A = (parameter.animator.GetCurrentAnimatorClipInfo(0)[0].clip.length / (1 / parameter.animator.GetCurrentAnimatorClipInfo(0)[0].clip.frameRate));
        parameter.B = (int)((Mathf.Floor(parameter.A * parameter.animator.GetCurrentAnimatorStateInfo(0).normalizedTime)) % parameter.A);
    }
}
