/*
 * Moves a spawned projectile horizontally from where it appears and destroys it on its first
 * ground-layer contact, damaging that contact first if it is tagged Player. Its direction follows
 * the boss it finds by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Double_Cast : MonoBehaviour
{
    public float Speed;
    public float groundCheckRadius;
    public LayerMask GroundLayerMask;
    public Vector3 Pos;
    public Transform groundCheck;
    private GameObject Enemy_Sickle;
    void Start()
    {
        // The target is 20 units to the left in world x; MoveTowards with the negative Speed set
        // below moves away from it, i.e. rightwards.
        Pos = new Vector3(transform.position.x - 20f, transform.position.y, transform.position.z);
        StartCoroutine(MoveToPosition(Pos));
        // Requires an object with exactly this name in the scene; without one, the rotation check
        // below throws.
        Enemy_Sickle = GameObject.Find("白发镰刀怪");
        // A boss turned 180 degrees about y to face left has a localRotation.y of 1.
        if (Enemy_Sickle.transform.localRotation.y == 1)
        {
            Speed = 4;
            transform.localEulerAngles = new Vector2(0, 180);
        }
        else
        {
            Speed = -4;
        }
    }

    void FixedUpdate()
    {
        // Any overlapping collider on GroundLayerMask ends the projectile, and only one tagged
        // Player takes 0.1 damage through IDamageable.
        Collider2D col = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, GroundLayerMask);              
        if (col != null)
        {
            if (col.gameObject.CompareTag("Player"))
            {
                StopCoroutine("MoveToPosition");
                col.GetComponent<IDamageable>().GetHit(0.1f);
                Destroy(this.gameObject);
            }
            else
            {
                StopCoroutine("MoveToPosition");
                Destroy(this.gameObject);
            }
        }
    }


    private IEnumerator MoveToPosition(Vector3 target)
    {
        // MoveTowards lands exactly on the target, so this exact comparison ends the loop when
        // moving left; yield return 0 waits one frame per step.
        while (transform.position != target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);
            yield return 0;
        }
        StopCoroutine("MoveToPosition");
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(groundCheck.position, groundCheckRadius);
    }

}
