/*
 * Thrown javelin. When isThrow is set, one impulse sends it the way Enemy1 faces, it hurts a
 * player it passes through, and 3 seconds later Retrun re-arms it and gives it back to the pool.
 */
using UnityEngine;

public class Throw_hit : MonoBehaviour
{
    public Rigidbody2D myRB;

    public GameObject Enemy1;
    public bool isThrow;

    PolygonCollider2D coll;

    private void Start()
    {
        //找到红色剑士
        Enemy1 = GameObject.Find("红色剑士");

        coll = GetComponent<PolygonCollider2D>();
    }

    private void Update()
    {
        if (isThrow == true)
        {
            // Schedules the return 3 seconds after the throw; isThrow and the trigger are set again
            // there so the next reuse throws and hits.
            Invoke("Retrun", 3);

            // A localScale.x of exactly 1 throws right with (9, 1.8); any other value throws left
            // with (-9, 1.8).
            if (Enemy1.transform.localScale.x == 1)
            {
                myRB.AddForce(new Vector2(2f, 0.4f) * 4.5f, ForceMode2D.Impulse);
            }
            else
            {
                myRB.AddForce(new Vector2(-2f, 0.4f) * 4.5f, ForceMode2D.Impulse);
            }

            isThrow = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<IDamageable>().GetHit(0.2f);
        }
    }

    private void OnTriggerExit2D(Collider2D co)
    {
        if (co.CompareTag("Player"))
        {
            // Once it has left the player, the collider turns solid, so the javelin cannot hit
            // again until Retrun restores the trigger.
            coll.isTrigger = false;
        }
    }

    private void Retrun()
    {
        isThrow = true;
        coll.isTrigger = true;

        Prefab_Pool.instance.ReturnPool_Javelin(gameObject);
    }
}
