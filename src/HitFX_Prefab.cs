/*
 * Returns a pooled hit effect to its Prefab_Pool queue, choosing the return method from the
 * object's name.
 */
using UnityEngine;

public class HitFX_Prefab : MonoBehaviour
{
    /// <summary>
    /// Names must match exactly, including the "(Clone)" suffix Unity adds on Instantiate; a
    /// renamed or unlisted object matches no case and stays active.
    /// </summary>
    public void Destroythis()
    {
        //按名称将特效返回池
        switch (name)
        {
            case "RiotFX1(Clone)":
                Prefab_Pool.instance.ReturnPool_Riot1VFX(this.gameObject);
                break;
            case "RiotFX2(Clone)":
                Prefab_Pool.instance.ReturnPool_Riot2VFX(this.gameObject);
                break;
            case "RiotFX3(Clone)":
                Prefab_Pool.instance.ReturnPool_Riot3VFX(this.gameObject);
                break;
            case "SwordFX1(Clone)":
                Prefab_Pool.instance.ReturnPool_Sword1VFX(this.gameObject);
                break;
            case "SwordFX2(Clone)":
                Prefab_Pool.instance.ReturnPool_Sword2VFX(this.gameObject);
                break;
            case "SwordFX3(Clone)":
                Prefab_Pool.instance.ReturnPool_Sword3VFX(this.gameObject);
                break;
        }

    }
}
