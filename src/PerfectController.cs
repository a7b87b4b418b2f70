/*
 * Shows a numbered "perfect" popup through a static instance. Each Show call increments a streak
 * counter, displays it, and pops the object in with a scale tween that deactivates it when
 * finished. Reset zeroes the streak.
 */
using DG.Tweening;
using UnityEngine;

public class PerfectController : MonoBehaviour
{
    public static PerfectController Instance;
    [SerializeField] private StageNumber stageNumber;
    private int number;


    [Range(0.1f, 1f)] [SerializeField] private float scaleDuration = 0.25f;
    [SerializeField] private Ease scaleEaseType;



    private void Awake()
    {
        Instance = this;
        transform.localScale = Vector3.zero;
    }

    public void Show()
    {
        gameObject.SetActive(true);
            // Counts Show calls since the last Reset, so the first perfect after a Reset displays
            // 1.
            number++;
        transform.localScale = Vector3.zero;
        stageNumber.SetNumber(number);


        transform.DOScale(1, scaleDuration).SetEase(scaleEaseType).Play()
            .OnComplete(() => {
                this.gameObject.SetActive(false);
            });
    }

    public void Reset()
    {
        number = 0;
    }
}
