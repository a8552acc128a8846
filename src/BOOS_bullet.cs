/*
 * Pooled boss bullet. Each physics step it moves along its right axis, and it returns to the pool
 * after 3 seconds or on touching the ground layers. The timer is reset to 3 before each return, so
 * a reused bullet gets a full lifetime.
 */
using UnityEngine;

public class BOOS_bullet : MonoBehaviour
{
    //触地
    [Header("触地判断")]
    public Transform groundCheck;
    public float groundCheckRadius;
    //地面
    public LayerMask GroundLayerMask;

    private Rigidbody2D rb;
    public float movespeed;
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        time = 3;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        rb.velocity = transform.right * movespeed;

        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so this counts physics time.
        time -= Time.deltaTime;
        if (time <= 0)
        {
            time = 3;
            Prefab_Pool.instance.ReturnPool_Player_shoot(gameObject);
        }

        if (Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, GroundLayerMask) != null)
        {
            Debug.Log("击中");
            time = 3;
            Prefab_Pool.instance.ReturnPool_Player_shoot(gameObject);
        }
    }

    //击中玩家
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // A rolling player carries the "PlayerRoll" tag and is not hit.
            other.GetComponent<IDamageable>().GetHit(0.3f);
        }
    }

    //观察装备碰撞范围
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(groundCheck.position, groundCheckRadius);
    }
}
