using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health bar: HP shows health at once, and HP_BK trails behind it.
/// </summary>
public class UI_manage : MonoBehaviour
{
    public static UI_manage instance;
    public Image HP;
    public Image HP_BK;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        // The back bar follows at 0.5 a second.
        HP_BK.fillAmount = Mathf.MoveTowards(HP_BK.fillAmount, HP.fillAmount, 0.5f * Time.deltaTime);
    }

    public void UpdateHealth(float health)
    {
        HP.fillAmount = health;
    }
}
