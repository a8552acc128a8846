/*
 * Makes a Light2D pulse forever: MoveTarget raises intensity by Speed each frame until it reaches
 * Target, then starts MoveBackTarget, which lowers it to BackLight and starts MoveTarget again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.Experimental.Rendering.Universal;

public class AllLighting_Gradient : MonoBehaviour
{
    private Light2D lightValue;
    public float Target;
    public float BackLight;
    public float Speed;
    void Start()
    {
        lightValue = GetComponent<Light2D>();
        StartCoroutine(MoveTarget());
    }
    IEnumerator MoveTarget()
    {
        StopCoroutine(MoveBackTarget());
        while (lightValue.intensity < Target)
        {
            // Steps are per frame, not per second, and can overshoot: from 0.9 with Speed 0.3 and
            // Target 1, one step gives 1.2.
            lightValue.intensity += Speed ;
            yield return 0;
        }
        StartCoroutine(MoveBackTarget());
    }
    IEnumerator MoveBackTarget()
    {
        StopCoroutine(MoveTarget());
        while (lightValue.intensity > BackLight)
        {
            lightValue.intensity -= Speed ;
            yield return 0;
        }
        StartCoroutine(MoveTarget());
    }
}
