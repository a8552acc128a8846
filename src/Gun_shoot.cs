using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gun_shoot : MonoBehaviour
{
    private Animator anim;
    public bool A;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        StartCoroutine(Shoot());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private IEnumerator Shoot()
    {
        // A is read only before each shot, so clearing it stops firing after the current 1.5 s
        // wait.
        while (A == true)
        {
            anim.SetTrigger("shoot");

            Prefab_Pool.instance.GetFormPool_Player_shoot();

            yield return new WaitForSeconds(1.5f);
        }
        Debug.Log("取消");
        StopCoroutine(Shoot());
    }
}
