using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The enemy health bar shared by the clones and the gun boss.
/// </summary>
public class Enemy_Hp : MonoBehaviour
{
    public static Enemy_Hp instance;
    public Image HP;

    private void Awake()
    {
        instance = this;
    }

    public void UpdateHealth(float health)
    {
        HP.fillAmount = health;
    }
}
