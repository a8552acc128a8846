/*
 * Hands out pooled scene objects. Each kind pairs a prefab field, set by the scene, with a queue
 * of returned objects. A get takes the oldest returned object and switches it on, or instantiates
 * a new copy when the queue is empty, then places it. A return switches the object off and queues
 * it. Callers reach the pool through the static instance, and the getters return nothing, so a
 * handed-out object comes back only through the return method of its kind.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The object pool: each kind takes a returned object from its queue, or a new copy of its prefab.
/// </summary>
public class Prefab_Pool : MonoBehaviour
{
    /// <summary>
    /// Awake sets this, so the last pool awakened is the one that callers reach.
    /// </summary>
    public static Prefab_Pool instance;

    [Header("预制体")]
    public GameObject JumpDust;
    public GameObject Riot1VFX, Riot2VFX, Riot3VFX;
    public GameObject Sword1VFX, Sword2VFX, Sword3VFX;
    public GameObject AxeBlood_VFX;
    public GameObject Sickle;
    public GameObject Shadow;
    public GameObject Player_shoot;
    //枪口，BOOS_player_shoot 转动它
    public Transform Player_shootPos;

    /// <summary>
    /// There is one queue per kind, and it holds only returned objects. A newly instantiated copy
    /// enters a queue only once it is returned.
    /// </summary>
    private Queue<GameObject> JumpDustPool = new Queue<GameObject>();
    private Queue<GameObject> Riot1VFXPool = new Queue<GameObject>(), Riot2VFXPool = new Queue<GameObject>(), Riot3VFXPool = new Queue<GameObject>();
    private Queue<GameObject> Sword1VFXPool = new Queue<GameObject>(), Sword2VFXPool = new Queue<GameObject>(), Sword3VFXPool = new Queue<GameObject>();
    private Queue<GameObject> AxeBlood_VFXPool = new Queue<GameObject>();
    private Queue<GameObject> SicklePool = new Queue<GameObject>();
    private Queue<GameObject> ShadowPool = new Queue<GameObject>();
    private Queue<GameObject> Player_shootPool = new Queue<GameObject>();
    private Queue<GameObject> Dark_ThunderPool = new Queue<GameObject>(), ToPlayer_BloodPool = new Queue<GameObject>(), JavelinPool = new Queue<GameObject>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Reuse is first in, first out: the object returned longest ago comes back first.
    /// </summary>
    private GameObject GetFormPool(Queue<GameObject> pool, GameObject prefab)
    {
        if (pool.Count > 0)
        {
            GameObject obj = pool.Dequeue();
            // Returned objects are inactive, so this undoes the SetActive(false) in ReturnPool. An
            // instantiated copy keeps the prefab's active state.
            obj.SetActive(true);
            return obj;
        }
        return Instantiate(prefab);
    }

    /// <summary>
    /// The position is set after activation, so a reused object does not keep its old place.
    /// </summary>
    private GameObject GetFormPool(Queue<GameObject> pool, GameObject prefab, Vector3 pos)
    {
        GameObject obj = GetFormPool(pool, prefab);
        obj.transform.position = pos;
        return obj;
    }

    /// <summary>
    /// An object returned twice is queued twice, so two later gets can both receive it.
    /// </summary>
    private void ReturnPool(Queue<GameObject> pool, GameObject obj)
    {
        obj.SetActive(false);
        pool.Enqueue(obj);
    }

    /// <summary>
    /// Each public pair binds one queue to one prefab. Getting an object from one kind and
    /// returning it to another moves it between queues.
    /// </summary>
    public void GetFormPool_JumpDust(Vector3 pos) { GetFormPool(JumpDustPool, JumpDust, pos); }
    public void ReturnPool_JumpDust(GameObject obj) { ReturnPool(JumpDustPool, obj); }

    public void GetFormPool_Riot1VFX(Vector3 pos) { GetFormPool(Riot1VFXPool, Riot1VFX, pos); }
    public void ReturnPool_Riot1VFX(GameObject obj) { ReturnPool(Riot1VFXPool, obj); }
    public void GetFormPool_Riot2VFX(Vector3 pos) { GetFormPool(Riot2VFXPool, Riot2VFX, pos); }
    public void ReturnPool_Riot2VFX(GameObject obj) { ReturnPool(Riot2VFXPool, obj); }
    public void GetFormPool_Riot3VFX(Vector3 pos) { GetFormPool(Riot3VFXPool, Riot3VFX, pos); }
    public void ReturnPool_Riot3VFX(GameObject obj) { ReturnPool(Riot3VFXPool, obj); }

    public void GetFormPool_Sword1VFX(Vector3 pos) { GetFormPool(Sword1VFXPool, Sword1VFX, pos); }
    public void ReturnPool_Sword1VFX(GameObject obj) { ReturnPool(Sword1VFXPool, obj); }
    public void GetFormPool_Sword2VFX(Vector3 pos) { GetFormPool(Sword2VFXPool, Sword2VFX, pos); }
    public void ReturnPool_Sword2VFX(GameObject obj) { ReturnPool(Sword2VFXPool, obj); }
    public void GetFormPool_Sword3VFX(Vector3 pos) { GetFormPool(Sword3VFXPool, Sword3VFX, pos); }
    public void ReturnPool_Sword3VFX(GameObject obj) { ReturnPool(Sword3VFXPool, obj); }

    public void GetFormPool_AxeBlood_VFX(Vector3 pos) { GetFormPool(AxeBlood_VFXPool, AxeBlood_VFX, pos); }
    public void ReturnPool_AxeBlood_VFX(GameObject obj) { ReturnPool(AxeBlood_VFXPool, obj); }

    /// <summary>
    /// canHit is true for the boss's skill clone, which the player can hit, and false for the
    /// dash afterimages, whose collider stays off.
    /// </summary>
    public void GetFormPool_Sickle(Vector3 pos, bool canHit)
    {
        // The collider flag is set on every get, because a reused clone keeps whatever the last
        // get chose. The collider is the clone's trigger box.
        GetFormPool(SicklePool, Sickle, pos).GetComponent<Collider2D>().enabled = canHit;
    }
    public void ReturnPool_Sickle(GameObject obj) { ReturnPool(SicklePool, obj); }

    //翻滚残影自己找到玩家的位置
    public void GetFormPool_Shadow() { GetFormPool(ShadowPool, Shadow); }
    public void ReturnPool_Shadow(GameObject obj) { ReturnPool(ShadowPool, obj); }

    //子弹从枪口沿枪口的朝向射出
    public void GetFormPool_Player_shoot()
    {
        // Player_shootPos must already be set; the scene sets it to the gun arm's muzzle. The
        // bullet starts at the muzzle's world position.
        GameObject obj = GetFormPool(Player_shootPool, Player_shoot, Player_shootPos.position);
        // Copying the rotation each time replaces whatever angle a reused bullet flew at before.
        obj.transform.rotation = Player_shootPos.rotation;
    }
    public void ReturnPool_Player_shoot(GameObject obj) { ReturnPool(Player_shootPool, obj); }

    public void ReturnPool_Dark_Thunder(GameObject obj) { ReturnPool(Dark_ThunderPool, obj); }
    public void ReturnPool_ToPlayer_Blood(GameObject obj) { ReturnPool(ToPlayer_BloodPool, obj); }
    public void ReturnPool_Javelin(GameObject obj) { ReturnPool(JavelinPool, obj); }
}
