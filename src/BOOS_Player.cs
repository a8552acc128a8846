/*
 * Boss figure. A hit lowers its health and the shared bar, and a hit that leaves less than 0.1
 * hides the bar and arm and fires "dead". Two coroutines hand off to each other to pulse the
 * parent sprite's alpha between about 0.1 and 1, and Update writes that alpha each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BOOS_Player : MonoBehaviour, IDamageable
{
    public GameObject enemy_bar,arm;
    //血量
    public float health;

    //透明度
    public float alphaMultiplier;
    public float alphaSet;
    public float alpha;

    //透明度
    public float color1;

    private Animator anim;

    SpriteRenderer SR;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        SR = GetComponentInParent<SpriteRenderer>();
        alpha = alphaSet;
        StartCoroutine(ShadowTimerStart());
    }

    // Update is called once per frame
    void Update()
    {
        alpha *= alphaMultiplier;
        SR.color = new Color(1, 1, 1, color1);
    }

    public void GetHit(float damage)
    {
        // A dead boss takes no more hits while its death clip plays.
        if (health <= 0)
        {
            return;
        }
        health -= damage;
        if (enemy_bar.activeSelf == false)
        {
            enemy_bar.SetActive(true);
        }
        // A zero-damage hit still reveals the bar but leaves its shown value unchanged.
        if (damage != 0)
        {
            Enemy_Hp.instance.UpdateHealth(health);
        }
        // For example, 0.05 left counts as dead and is set to 0, so the guard above turns away
        // every later hit.
        if (health < 0.1)
        {
            health = 0;
            enemy_bar.SetActive(false);
            arm.SetActive(false);
            anim.SetTrigger("dead");
        }
    }

    //立绘创建向浅渐变
    private IEnumerator ShadowTimerStart()
    {
        color1 = 0.1f;
        // At 0.005 per frame the rise past 0.9 takes about 160 frames, and the fall below 0.1
        // takes about 180.
        while (color1 <= 0.9f)
        {
            yield return 0;
            color1 += 0.005f;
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
            color1 -= 0.005f;
        }
        StopCoroutine(ShadowTimerEnd());
        StartCoroutine(ShadowTimerStart());
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
