/*
 * Displays one step of a wave input sequence as a UI Image whose sprite follows its type, with a
 * short scale pulse for Correct and Fail.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WaveButton : MonoBehaviour
{
    public enum WaveButtonType
    {
        None,
        Normal,
        Correct,
        Fail
    }
    public WaveButtonType Type;

    [SerializeField] private Sprite normalSprite;
    [SerializeField] private Sprite correctSprite;
    [SerializeField] private Sprite failSprite;

    private Image mImage;

    /// <summary>
    /// WaveUI compares Side with the side value of each player press to decide whether that press
    /// is correct.
    /// </summary>
    public int Side;

    private void Awake()
    {
        mImage = GetComponent<Image>();
    }

    public void SetType(WaveButtonType type)
    {
        Type = type;
        // None matches no case, so it only records Type and leaves the sprite unchanged.
        switch (type)
        {
            case WaveButtonType.Normal:
                mImage.sprite = normalSprite;
                break;
            case WaveButtonType.Correct:
                mImage.sprite = correctSprite;
                // Two yoyo loops of 0.1 seconds grow the button to 1.1 and back again, while the
                // Fail branch leaves it enlarged at 1.1.
                transform.DOScale(1.1f, 0.1f)
                    .SetLoops(2, LoopType.Yoyo).Play();
                break;
            case WaveButtonType.Fail:
                transform.DOScale(1.1f, 0.1f).Play();
                mImage.sprite = failSprite;
                break;

        }
    }
}
