/*
 * Returns this jump-dust effect to its pool whenever BackPrefab is called.
 */
using UnityEngine;

public class JumpDust_Prefab : MonoBehaviour
{
    private void BackPrefab()
    {
        Prefab_Pool.instance.ReturnPool_JumpDust(gameObject);
    }
}
