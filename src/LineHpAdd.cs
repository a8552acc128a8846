/*
 * While the player stays inside this trigger, each stay callback heals 0.003, or with isAdd false
 * deals 0.003 damage (0.00195 after GetHit's scaling).
 */
using UnityEngine;

public class LineHpAdd : MonoBehaviour
{
    public bool isAdd;
    private void OnTriggerStay2D(Collider2D co)
    {
        if (co.CompareTag("Player"))
        {
            if (isAdd)
            {
                co.GetComponent<IPlayerTreaTment>().AddHp(0.003f);
            }
            else
            {
                co.GetComponent<IDamageable>().GetHit(0.003f);
            }
        }
    }
}
