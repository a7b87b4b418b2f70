/*
 * Plays an entrance animation for a dialog each time its object is enabled. Awake first makes
 * every child Image transparent, enlarges the content and hides the light object. OnEnable then
 * fades those images in, fades the backdrop to partial opacity and shrinks the content back to
 * normal size over one shared duration. Listeners on OnShowComplete run when the shrink finishes.
 * MoveEffect is a slide-up entrance that also raises that event.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DialogAppearEffect : MonoBehaviour
{
    [SerializeField]
    private float DelayTime;
    [Header("Scale Effect")]
    [SerializeField]
    private Image[] images;

    [SerializeField]
    private Transform content;

    [SerializeField]
    private float scaleDuaration;

    public event Action OnShowComplete = delegate { };

    [SerializeField]
    private Ease easeType = Ease.InOutSine;

    [Range(0, 2f)]
    [SerializeField]
    private float moveTime = 0.5f;

    [SerializeField]
    private float StartSize = 4;

    [SerializeField]
    private Ease scaleType = Ease.InOutBounce;

    [SerializeField]
    private GameObject lightGo;

    [SerializeField]
    private Image blackScreen;

    private void Awake()
    {
        // Replaces whatever was set in the Inspector with every Image under this object, including
        // inactive ones.
        images = GetComponentsInChildren<Image>();

        Color color = new Color(1, 1, 1, 0);
        foreach (Image image in images)
        {
            image.color = color;
        }

        content.localScale = StartSize * Vector3.one;

        lightGo.SetActive(false);
    }

    private void OnEnable()
    {
        ScaleEffect();
    }

    private void ScaleEffect()
    {
        foreach (Image image in images)
        {
            image.DOFade(1, scaleDuaration).Play();
        }

        // 150/256 gives the backdrop an alpha of about 0.59 rather than fully opaque.
        blackScreen.DOFade(150 / 256f, scaleDuaration).Play();
        content.DOScale(1, scaleDuaration).Play()
            .OnComplete(() =>
            {
                OnShowComplete.Invoke();
            });
    }

    private void MoveEffect()
    {
        var rectTransform = GetComponent<RectTransform>();

        // The target is captured before the offset, so the tween ends where the dialog was placed.
        var pos = transform.position;
        // Screen.height / 2 is integer division; on a 1080-pixel screen with a 400-unit-tall rect
        // this gives 540 + 100 + 200 = 840.
        float y = Screen.height / 2 + 100 + rectTransform.sizeDelta.y / 2f;
        rectTransform.anchoredPosition -= new Vector2(0, y);

        transform.DOMove(pos, moveTime)
        .SetEase(easeType)
        .SetDelay(DelayTime)
        .Play().OnComplete(() =>
        {
            OnShowComplete.Invoke();
        });
    }

}
