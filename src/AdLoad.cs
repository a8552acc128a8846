/*
 * Bridges Unity and the Android activity: LoadAd runs the activity's "LoadAd" Java method, and
 * AndroidToUntiy takes the reply, counts a death and revives the player that PlayerController.Dead
 * disabled.
 */
using UnityEngine;

using UnityEngine.UI;

public class AdLoad : MonoBehaviour
{
    private int DeadInt = 1;//已死亡次数
    public Text hadDeadint;
    public void LoadAd()
    {
        Call("LoadAd");
    }
    public void AndroidToUntiy(string str)
    {
        Debug.Log(str);
        // DeadInt starts at 1 and is raised before it is shown, so the first reply displays 2.
        DeadInt++;
        hadDeadint.text = "你已经死亡了"+DeadInt.ToString()+"次,点击右上角返回主界面，或者看广告";
        PlayerController.instance.enabled = true;
        PlayerController.instance.anim.SetBool("dead", false);
        PlayerController.instance.NotDead();
    }
    public void Call(string method)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call(method);
        }
    }
}
