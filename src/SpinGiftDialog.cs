/*
 * A pop-up that shows a wheel prize. Show sets the text, icon and stored type, activates the
 * object and scales the content up to 1. OK grants the stored prize and hides. Only the coin types
 * add to GameInfo.COIN. Hide sets the scale to zero so the next Show grows from nothing.
 */
using DG.Tweening;

using System;

using UnityEngine;
using UnityEngine.UI;

public class SpinGiftDialog : MonoBehaviour
{
    [SerializeField] private Transform content = default;
    [SerializeField] private Image iconImage = default;
    [SerializeField] private Button okButton = default;
    [SerializeField] private Text descriptionText = default;
    [SerializeField] private float scaleDuration = 0.25f;

    /// <summary>
    /// Stored by Show so the OK click grants the prize that was displayed.
    /// </summary>
    private SpinItemType type;

    private void Awake()
    {
        okButton.onClick.AddListener(OnOkButtonClicked);
    }
    private void OnOkButtonClicked()
    {
        Gift(type);
        Hide();


    }
    public void Show(SpinItem spinItem)
    {
        ShowDescription(spinItem.Type);
        gameObject.SetActive(true);
        type = spinItem.Type;
        iconImage.sprite = spinItem.spinIcon.sprite;
        // Tweens from the current scale. Only after a Hide is that zero.
        content.DOScale(1f, scaleDuration).Play().OnComplete(() => { });
    }
    private void Hide()
    {
        content.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }

    private void Gift(SpinItemType info)
    {
        switch (info)
        {
            case SpinItemType.Lucky:
                break;

            case SpinItemType.Coin50:
                GameInfo.COIN.Value += 50;
                break;

            case SpinItemType.Coin100:
                GameInfo.COIN.Value += 100;
                break;
            case SpinItemType.Coin150:
                GameInfo.COIN.Value += 150;
                break;
            case SpinItemType.Coin200:
                GameInfo.COIN.Value += 200;
                break;
            // NoAds3Day gets a description but grants nothing here.
            case SpinItemType.NoAds3Day:
                break;
            default:
                break;
        }
    }

    private void ShowDescription(SpinItemType info)
    {
        switch (info)
        {
            case SpinItemType.Lucky:
                descriptionText.text = "Good Lucky Again";
                break;

            case SpinItemType.Coin50:
                descriptionText.text = "+ 50 Golds";
                break;

            case SpinItemType.Coin100:
                descriptionText.text = "+ 100 Golds";
                break;
            case SpinItemType.Coin150:
                descriptionText.text = "+ 150 Golds";
                break;
            case SpinItemType.Coin200:
                descriptionText.text = "+ 200 Golds";
                break;
            case SpinItemType.NoAds3Day:
                descriptionText.text = "NoAds In 3 Days";
                break;
            // Any other type leaves the previous description text showing.
            default:
                break;
        }
    }
}
