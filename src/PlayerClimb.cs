/*
 * Detects ledges and hangs the player on them. Each frame, two boxes ahead of the player are
 * tested against the ground layer. Ground in the green box but not the red one sets
 * PlayerController.isClimb. FixedUpdate then holds the body still with zero gravity, and ChangePos
 * moves it by MoveX/MoveY and restores gravity. The file also feeds isTouchWall to the controller
 * and draws the probes as gizmos.
 */
using UnityEngine;

public class PlayerClimb : MonoBehaviour
{
    private bool GreenBox;
    private bool RedBox;
    public float RedXOffset;
    public float RedYOffset;
    public float RedXSize;
    public float RedYSize;

    public float GreenXOffset;
    public float GreenYOffset;
    public float GreenXSize;
    public float GreenYSize;
    public float MoveX;
    public float MoveY;
    public float WallCheckX;
    /// <summary>
    /// Set by OneWayPlatform for one second while the player drops through a platform, so no ledge
    /// is grabbed on the way down.
    /// </summary>
    public bool isFallPlatform;
    private Rigidbody2D rb;
    /// <summary>
    /// Captured once in Start so ChangePos can restore the scale that FixedUpdate zeroes while
    /// climbing.
    /// </summary>
    private float startingGravity;
    public LayerMask ground;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        startingGravity = rb.gravityScale;
    }

    private void FixedUpdate()
    {
        if (PlayerController.instance.isClimb)
        {
            rb.velocity = new Vector2(0, 0);
            rb.gravityScale = 0;
        }
    }
    // Update is called once per frame
    void Update()
    {   
        // transform.right.x is 1 or -1 after Flip's 180° turn, so offsets mirror with facing: at x
        // = 10 facing left, GreenXOffset 0.5 centres the box at 9.5.
        GreenBox = Physics2D.OverlapBox(new Vector2(transform.position.x + GreenXOffset * transform.right.x, transform.position.y + GreenYOffset),
            new Vector2(GreenXSize, GreenYSize), 0, ground);
        RedBox = Physics2D.OverlapBox(new Vector2(transform.position.x + RedXOffset * transform.right.x, transform.position.y + RedYOffset),
            new Vector2(RedXSize, RedYSize), 0, ground);
        // A horizontal line from the pivot to WallCheckX ahead; its result is shared through the
        // controller and drives the "Wall" animator bool.
        PlayerController.instance.isTouchWall = Physics2D.Linecast(transform.position, new Vector2(transform.position.x + WallCheckX * transform.right.x, transform.position.y), ground);
        if (GreenBox && !RedBox &&!PlayerController.instance.isClimb)
        {
            // The two branches differ only in isTouchWall, so together they set isClimb whenever
            // green overlaps, red does not, the player is not already climbing and isFallPlatform
            // is false.
            if (GreenBox && !RedBox &&PlayerController.instance.isTouchWall&&!isFallPlatform)//①.绿盒子与 Ground 重叠②.红盒子不与 Ground 重叠③.角色有碰撞到墙体
            {
                PlayerController.instance.isClimb = true;
            }
            else if (GreenBox && !RedBox && !PlayerController.instance.isClimb && !PlayerController.instance.isTouchWall&&!isFallPlatform)//①.绿盒子与 Ground 重叠②.红盒子不与 Ground 重叠③.角色没有碰撞到墙体
            {
                PlayerController.instance.isClimb = true;
            }
        }
    }

    public void ChangePos()
    {
        // In this code only ChangePos clears isClimb and restores gravityScale, so a hang lasts
        // until it is called.
        transform.position = new Vector2(transform.position.x + MoveX * transform.right.x, transform.position.y + MoveY);//修改人物传送坐标
        rb.gravityScale = startingGravity;                                                                  //修改人物重力
        PlayerController.instance.isClimb = false;                                                                      //人物取消攀爬状态
       
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;//红色
        Gizmos.DrawWireCube(new Vector2(transform.position.x + RedXOffset * transform.right.x, transform.position.y + RedYOffset),
            new Vector2(RedXSize, RedYSize));
        Gizmos.color = Color.green;//绿色
        Gizmos.DrawWireCube(new Vector2(transform.position.x + GreenXOffset * transform.right.x, transform.position.y + GreenYOffset),
            new Vector2(GreenXSize, GreenYSize));
        Gizmos.color = Color.yellow;//黄色
        Gizmos.DrawLine(transform.position, new Vector3(transform.position.x + WallCheckX * transform.right.x, transform.position.y, 0));//根据目前朝向播带捕捉的墙壁射线
    }
}
