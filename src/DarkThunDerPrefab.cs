/*
 * Sends this effect back to the pool named by its first true flag, checked in order; with no flag
 * set, the object is not returned.
 */
using UnityEngine;

public class DarkThunDerPrefab : MonoBehaviour
{
    public bool isDark_Thunder,ToPlayerBlood,AxeBloodVFX;
    private void RetrunPrefabPool()
    {
        if (isDark_Thunder == true)
        {
            Prefab_Pool.instance.ReturnPool_Dark_Thunder(gameObject);
        }
        else if(ToPlayerBlood == true)
        {
            //返回对象池
            Prefab_Pool.instance.ReturnPool_ToPlayer_Blood(gameObject);
        }
        else if (AxeBloodVFX == true)
        {
            Prefab_Pool.instance.ReturnPool_AxeBlood_VFX(gameObject);
        }
    }
}
