/*
 * Roll afterimage. Each reuse copies the rolling player's sprite, position and rotation, and then
 * a dark tint fades by a factor each frame until activeTime passes and the object returns to its
 * pool.
 */
using UnityEngine;

public class RollShadow_Prefab : MonoBehaviour
{
    //立绘产生总时间
    public float activeTime;
    //记录每个立绘消失时间
    public float timeActivated;

    //透明度
    public float alpha,alphaSet,alphaMultiplier;

    //玩家
    public Transform Player;

    SpriteRenderer SR,PlayerSR;

    Color color;

    private void OnEnable()
    {
        SR = GetComponent<SpriteRenderer>();

        // The player is found by the roll tag, which Animation_Roll sets when the roll state is
        // entered.
        Player = GameObject.FindGameObjectWithTag("PlayerRoll").transform;
        PlayerSR = Player.GetComponent<SpriteRenderer>();

        alpha = alphaSet;
        SR.sprite = PlayerSR.sprite;
        transform.position = Player.position;
        transform.rotation = Player.rotation;
        timeActivated = Time.time;
    }

    // Update is called once per frame
    private void Update()
    {
        // For example, alphaSet 1 with a multiplier of 0.9 leaves about 0.35 after 10 frames.
        alpha *= alphaMultiplier;
        color = new Color(25 / 255f, 44 / 255f, 13 / 255f, alpha);
        SR.color = color;

        if (Time.time >= timeActivated + activeTime)
        {
            Prefab_Pool.instance.ReturnPool_Shadow(gameObject);
        }
    }
}
