/*
 * Pooled, hittable afterimage of the sickle boss. Each enable restores its health, copies the
 * boss's rotation, caches the boss animator and starts an alpha pulse. Update returns it once the
 * boss leaves "attack", reaches frame 7 of it, or activeTime passes. Killing a clone costs the
 * boss 0.2 health and raises its isDead flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Sickle_prefab : MonoBehaviour, IDamageable
{
    //立绘产生总时间
    public float activeTime;
    //透明度
    public float alphaMultiplier;
    public float alphaSet;
    //记录每个立绘消失时间
    public float alpha, timeActivated;

    //透明度
    public float color1;
    //血量
    public float health;

    private SpriteRenderer SR;

    public GameObject enemy_bar,Sickle;

    private Animator anim;

    // The health the clone is made with, which each reuse from the pool starts from again.
    private float healthSet;

    private void Awake()
    {
        healthSet = health;
    }

    private void OnEnable()
    {
        // Runs at each reuse: deactivation stopped the fade, and a killed clone's health is 0.
        health = healthSet;
        StartCoroutine(ShadowTimerStart());
        SR = GetComponent<SpriteRenderer>();
        // Found by object name on each enable, so the boss must be active in the scene at that
        // time.
        Sickle = GameObject.Find("白发镰刀怪");
        alpha = alphaSet;
        timeActivated = Time.time;
        transform.rotation = Sickle.transform.rotation;
        anim = Sickle.GetComponent<Animator>();
        
    }

    public void GetHit(float damage)
    {
        health -= damage;
        
        if (enemy_bar.activeSelf == false)
        {
            enemy_bar.SetActive(true);
        }
        if (health < 0.1)
        {
            health = 0;
            enemy_bar.SetActive(false);
            // This cut skips the boss's Defend and GetHit, so no hurt trigger or bar refresh
            // happens on the boss side.
            Enemy_Sickle.instance.health -= 0.2f;
            Enemy_Sickle.instance.isDead = true;

            Prefab_Pool.instance.ReturnPool_Sickle(gameObject);
        }

        // This runs after the return to the pool, so a killing blow shows 0 on the shared bar.
        if (damage != 0)
        {
            Enemy_Hp.instance.UpdateHealth(health);
        }
    }

    //立绘创建向浅渐变
    private IEnumerator ShadowTimerStart()
    {
        color1 = 0.1f;
        // At 0.025 per frame the rise takes about 33 frames, and the fall at 0.02 per frame takes
        // about 45.
        while (color1 <= 0.9f)
        {
            yield return 0;
            color1 += 0.025f;
        }
        StopCoroutine(ShadowTimerStart());
        StartCoroutine(ShadowTimerEnd());
    }

    //立绘创建向浅渐变
    private IEnumerator ShadowTimerEnd()
    {
        color1 = 1;
        while (color1 >= 0.1f)
        {
            yield return 0;
            color1 -= 0.02f;
        }
        StopCoroutine(ShadowTimerEnd());
        StartCoroutine(ShadowTimerStart());
    }

    private void Update()
    {
        alpha *= alphaMultiplier;
        SR.color = new Color(1, 1, 1, color1);

        if (((Enemy_Sickle.instance.B == 7) && anim.GetCurrentAnimatorStateInfo(0).IsName("attack"))
        || !anim.GetCurrentAnimatorStateInfo(0).IsName("attack"))
        {
            Prefab_Pool.instance.ReturnPool_Sickle(gameObject);
        }

        if (Time.time >= timeActivated + activeTime)
        {
            Prefab_Pool.instance.ReturnPool_Sickle(gameObject);
        }
    }
}
