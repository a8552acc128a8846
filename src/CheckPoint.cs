/*
 * Awake publishes this instance statically, and the class carries one bool.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public static CheckPoint instance;
    //boss是否已死亡
    public bool BoosDead;

    private void Awake()
    {
        instance = this;
    }
}
