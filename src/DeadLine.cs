/*
 * Any Player-tagged collider entering this trigger takes 6 damage, which is 3.9 after
 * PlayerController's 0.65 scaling.
 */
using UnityEngine;

public class DeadLine : MonoBehaviour
{
   
    private void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("Player"))
        {
            co.GetComponent<IDamageable>().GetHit(6);
        }
    }
}
