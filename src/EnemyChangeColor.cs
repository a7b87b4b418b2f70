/*
 * Tints the Spine skeleton black on death through a coroutine, holds that for three seconds, then
 * DOTween fades the skeleton's alpha from its current value to 0 over one second.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyChangeColor : MonoBehaviour
{
    private Spine.Unity.SkeletonAnimation skeAni;
    [SerializeField]
    private Color startColor;

    private void Start()
    {
        skeAni = GetComponent<Spine.Unity.SkeletonAnimation>();
    }

    public void DeadWithColor()
    {
        StartCoroutine(DeadRoutine(Color.black));
    }

    IEnumerator DeadRoutine(Color color)
    {
        skeAni.skeleton.SetColor(color);

        yield return new WaitForSeconds(3);

        DOTween.To(() => skeAni.skeleton.a, x => skeAni.skeleton.a = x, 0, 1).Play();
    }
}
