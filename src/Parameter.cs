/*
 * Groups one enemy's settings as plain public fields: type and attack-mode flags, skill prefabs
 * with spawn points, and movement, patrol, targeting and animation values. Because it is marked
 * Serializable, Unity saves these fields and shows them in the Inspector whenever a component
 * holds a Parameter field.
 */
using UnityEngine;

[System.Serializable]
public class Parameter
{
    public Transform Player;

    [Header("怪物名字")]
    public bool Enemy_Red;
    public bool Enemy_Darkeye;
    public bool Enemy_DarkDevil;
    public bool Enemy_3DSword;

    [Header("怪物攻击方式")]
    public bool CloseAttack;
    public bool FarAttack;

    [Header("技能预制体")]
    public GameObject Throw_prefab;//投掷
    public Transform Throw_PosObj;//投掷位置初始点

    public GameObject Dark_Thunder_Cloud; //妙蛙乌龟技能；
    public float Dark_Thunder_Y;     //暗雷的生成高度

    [Header("技能帧")]

    public float A;
    public int B;

    /// <summary>
    /// 博士身上的组件
    /// </summary>
    public GameObject Futi;
    /// <summary>
    /// 博士身上的组件
    /// </summary>
    public GameObject Enemy_Bar;

    public float health;
    public float moveSpeed;
    public float chaseSpeed;
    public float idleTime;
    public Transform[] patrolPoints;
    public Transform[] chasePoints;
    public Transform target;
    /// <summary>
    /// LayerMask is a Unity bit mask with one bit per layer, chosen in the Inspector.
    /// </summary>
    public LayerMask targetLayer;
    public Transform attackPoint;
    public Transform attackPoint1;
    public Transform attackPoint2;
    public float attackArea;
    public Animator animator;
    public bool getHit;
}
