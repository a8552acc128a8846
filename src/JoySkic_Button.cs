/*
 * Turns one on-screen button into a player input chosen by its Inspector flags: jump, sword, kick,
 * roll, axe or the sword/riot switch, tested in that order so the first set flag wins. With
 * isClound set, jump presses go to the Clound singleton; otherwise jumps and every other action go
 * to the assigned PlayerController.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class JoySkic_Button : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    //是否是云朵
    public bool isClound;
    public bool isFallPlatform;
    private float JumpHigh;
    //PlayerController引用(角色)
    public PlayerController player;
    //每一个预设值
    [SerializeField] [Header("每一个预设值")]
    public bool isAttack_Sword;//攻击按钮键
    public bool isJump_Button;//跳跃按钮键
    public bool isAttack_Foot;//攻击脚踢
    public bool isAxe; // 攻击手斧
    public bool isRoll;// 翻滚
    public bool isChangeState;// 切换状态
    // Start is called before the first frame update
    void Start()
    {
        if(isClound)
        {
            // JumpHigh is copied only here, so later changes to JumpHeightMultiplier are not seen
            // by this button.
            JumpHigh = Clound.instance.JumpHeightMultiplier;
        }
        else
        { 
            JumpHigh = player.JumpHeightMultiplier;
        }       
    }
    //按下和抬起的方法
    public void OnPointerDown(PointerEventData eventData)
    {
        if (isJump_Button)
        {
            if(!isClound)
            { 
                // In the idle_down state a press marks isFallPlatform instead of asking for a
                // jump.
                if (!player.anim.GetCurrentAnimatorStateInfo(0).IsName("idle_down"))
                {
                    player.JumpHasInput = true;
                }
                else
                {
                    isFallPlatform = true;
                }

            }
            else
            {
                Clound.instance.JumpHasInput = true;
            }
        }
        else if (isAttack_Sword)
        {
            player.isAttack = true;
            player.Movespeed = 0.5f;
        }
        else if (isAttack_Foot)
        {
            player.isAttack_Foot = true;
            player.Movespeed = 0.5f;
        }
        else if(isRoll && player.isOnGround && !player.isClimb)
        {
                player.anim.SetTrigger("isRoll");
        }
        else if(isAxe)
        {
            player.anim.SetTrigger("isAxe");
            player.Movespeed = 0.5f;
        }
        else if (isChangeState)
        {
            if (player.SwordState)
            {
                player.SwordState = false;
                player.RiotState = true;
            }
            else
            {
                player.SwordState = true;
                player.RiotState = false;
            }
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (isJump_Button)
        {
            if(!isClound)
            { 
                player.JumpHasInput = false;
                // A press that no platform took ends with the touch.
                isFallPlatform = false;
                if (player.JumpCount != -1)
                {
                    // A release scales y velocity by JumpHigh, e.g. 8 * 0.5 = 4, which cuts the
                    // jump short; a falling velocity is scaled too.
                    player.rb.velocity = new Vector2(player.rb.velocity.x, player.rb.velocity.y * JumpHigh);
                }
                // A release with JumpCount at 0 moves it to -1, which skips the scaling above on
                // later releases until the count is set again elsewhere.
                if (player.JumpCount == 0)
                {
                    player.JumpCount--;
                }

            }
            else
            {
                Clound.instance.JumpHasInput = false;
                Clound.instance.rb.velocity = new Vector2(Clound.instance.rb.velocity.x, Clound.instance.rb.velocity.y * JumpHigh);
            }
        }
        else if(isAttack_Sword)
        {
            player.isAttack = false;
        }
        else if(isAttack_Foot)
        {
            player.isAttack_Foot = false;
        }

    }
}
