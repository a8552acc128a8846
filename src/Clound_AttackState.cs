/*
 * Turns a UI button into the attack input: a press sets Clound's isAttack and slows Movespeed to
 * 0.5, and a release clears only isAttack.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class Clound_AttackState : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    //按下和抬起的方法
    public void OnPointerDown(PointerEventData eventData)
    {
        Clound.instance.isAttack = true;
        Clound.instance.Movespeed = 0.5f;

    }
    public void OnPointerUp(PointerEventData eventData)
    {
        Clound.instance.isAttack = false;
    }

}
