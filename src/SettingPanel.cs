/*
 * A settings panel that slides up and down from a toggle button and flips the music and sound
 * options. Awake wires the buttons and draws the icons from GameInfo. It also subscribes to
 * GameInfo change events, which redraw the icons, and OnDestroy unsubscribes from them. The
 * panel's shown position comes from its layout position, and it starts hidden one panel-height
 * lower.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour
{

    [SerializeField]
    private Button settingButton;
    [SerializeField]
    private Button musicBgButton;
    [SerializeField]
    private Button soundButton;
    [SerializeField]
    private Button exitButton;
    [SerializeField]
    private Sprite soundOnSprite;
    [SerializeField]
    private Sprite soundOffSprite;
    [SerializeField]
    private Sprite backgroundSoundOffSprite;
    [SerializeField]
    private Sprite backgroundSoundOnSprite;
    [SerializeField]
    private Image panelContentImage;

    bool isAppearing = false;
    bool isAppear = false;
    Vector3 AppearPoint;
    Vector3 DisappearPoint;
    [SerializeField]
    private Ease easeType;


    void Awake()
    {
        settingButton.onClick.AddListener(OnSettingButtonClicked);
        musicBgButton.onClick.AddListener(OnMusicButtonClicked);
        soundButton.onClick.AddListener(OnSoundButtonClicked);
        DisplayBackgroundSound();
        DisplaySound();
        GameInfo.MusicBgOn.OnChanged += MusicBgOn_OnChanged;
        GameInfo.SoundOn.OnChanged += SoundOn_OnChanged;

        AppearPoint = panelContentImage.transform.localPosition;
        float height = panelContentImage.GetComponent<RectTransform>().sizeDelta.y;
        // For example, a panel laid out at y = 0 with height 300 hides at y = -300.
        DisappearPoint = AppearPoint - new Vector3(0, height, 0);

        // The panel starts hidden, so the first toggle click slides it into view.
        panelContentImage.transform.localPosition = DisappearPoint;
        
        exitButton.onClick.AddListener(OnExitClick);
    }

    private void OnExitClick()
    {
        Application.Quit();

    }

    private void SoundOn_OnChanged(bool obj)
    {
        DisplaySound();
    }

    private void MusicBgOn_OnChanged(bool obj)
    {
        DisplayBackgroundSound();
    }

    private void OnSettingButtonClicked()
    {
        // Each click flips the state and tweens over 0.25 s toward that state's point. A click
        // during a slide starts a new tween from the current position.
        isAppear = !isAppear;

        if (isAppear)
        {
            panelContentImage.transform.DOLocalMove(AppearPoint, 0.25f).Play().SetEase(easeType);
        }
        else
        {
            panelContentImage.transform.DOLocalMove(DisappearPoint, 0.25f).Play().SetEase(easeType);
        }
    }

    private void OnMusicButtonClicked()
    {
        // The icon is not set here. It updates through the MusicBgOn.OnChanged handler subscribed
        // in Awake.
        GameInfo.MusicBgOn.Value = !GameInfo.MusicBgOn.Value;
    }

    private void OnSoundButtonClicked()
    {
        GameInfo.SoundOn.Value = !GameInfo.SoundOn.Value;
    }

    private void DisplayBackgroundSound()
    {
        var sp = GameInfo.MusicBgOn.Value ? backgroundSoundOnSprite : backgroundSoundOffSprite;
        musicBgButton.GetComponent<Image>().sprite = sp;

    }

    private void DisplaySound()
    {
        var sp = GameInfo.SoundOn.Value ? soundOnSprite : soundOffSprite;
        soundButton.GetComponent<Image>().sprite = sp;
    }

    /// <summary>
    /// Removes the handlers so GameInfo's events do not call into a destroyed panel.
    /// </summary>
    private void OnDestroy()
    {
        GameInfo.MusicBgOn.OnChanged -= MusicBgOn_OnChanged;
        GameInfo.SoundOn.OnChanged -= SoundOn_OnChanged;
    }
}
