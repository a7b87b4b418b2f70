/*
 * A store button for another game: Awake hides it, Show fills in the icon and game ID and reveals
 * it, and a click opens the Android market page for that ID. The serializable classes below hold a
 * list of such games.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoreGameButton : MonoBehaviour
{
    Button mButton;
    [SerializeField]
    Image iconImage;

    string gameID;

    void Awake()
    {
        // With a Vietnamese system language, the scale is zeroed so the button stays invisible
        // even after Show activates it.
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            transform.localScale = Vector3.zero;
        }
        gameObject.SetActive(false);
        mButton = GetComponent<Button>();
        mButton.onClick.AddListener(OnMoreGameButtonClicked);
    }

    private void OnMoreGameButtonClicked()
    {
        // The link is only as valid as the ID passed to the last Show call.
        string url = "market://details?id=" + gameID;
        Application.OpenURL(url);
    }

    public void Show(Sprite icon, string gameID)
    {
        gameObject.SetActive(true);
        iconImage.sprite = icon;
        this.gameID = gameID;
    }
}


[System.Serializable]
public class MoreGameData
{
    public List<MoreGameItem> items;
}

[System.Serializable]
public class MoreGameItem
{
    public string GameID;
    public string GameName;
    public string IconUrl;
}
