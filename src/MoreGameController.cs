/*
 * Fetches a list of cross-promoted games from Unity Remote Settings and hands out random entries.
 * Awake subscribes to RemoteSettings.Updated. Each update parses the JSON into data and, if a
 * listener is attached and items exist, raises OnMoreGameLoaded with a random item. Callers check
 * HaveGameToShow before asking for an item, because the getters throw when the list is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DevOne;
using DevOne.Patterns;
using UnityEngine.SceneManagement;
using DevOne.LocalAnalytic;

[ScriptOrder(-2001)]
public class MoreGameController : Singleton<MoreGameController>
{
	public bool            IsRequestSuccess;
	[SerializeField] public MoreGameData data;

    public override void InitInAwake()
    {
        PrintTemplateMoreGameJson();

        RemoteSettings.Updated += RemoteSettings_Updated;
    }
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(5);

		string json = RemoteSettings.GetString("MoreGameIOS", "aaaa");
        json        = RemoteSettings.GetString("MoreGame", "aaaa");

        Debug.Log("############Json : " + json);
	}

    private void RemoteSettings_Updated()
    {
        Debug.Log("RemoteSettings_Updated");

		string json = RemoteSettings.GetString("MoreGameIOS", "aaa");
        // The MoreGame value replaces the MoreGameIOS read, so only MoreGame is used.
        json = RemoteSettings.GetString("MoreGame", "aaa");

        Debug.Log("Json : " + json);
        
        // The fallback "aaa" has length 3, so this test passes only when the key holds a longer
        // value.
        if (json.Length>3)
        {
            OnMoreGameRequestSuccess(json);
            if(OnMoreGameLoaded!=null && HaveGameToShow())
            {
                Debug.Log("oooooooooooooo=>> GetRandomMoreGame");
                OnMoreGameLoaded(GetRandomMoreGame());
            }
		}
    }

    public static event Action<MoreGameItem> OnMoreGameLoaded;

    private void OnMoreGameRequestSuccess(string json)
    {
        IsRequestSuccess = true;

		data = JsonUtility.FromJson<MoreGameData>(json);
    }

    public bool HaveGameToShow()
    {
        if (data == null || data.items == null || data.items.Count == 0) return false;
        return true;
    }

    public MoreGameItem GetRandomMoreGame()
    {
        if (HaveGameToShow() == false) throw new Exception("Not exist more game!");

        // The integer upper bound of Range is exclusive, so with 3 items the index is 0, 1 or 2.
        int randomIndex = UnityEngine.Random.Range(0, data.items.Count);

        return data.items[randomIndex];
    }

	public MoreGameItem GetListMoreGame()
	{
		if (HaveGameToShow() == false) throw new Exception("Not exist more game!");

		// Returns the second entry, not a list.
		return data.items[1];
	}

    private void PrintTemplateMoreGameJson()
    {
        // Logs a two-item sample serialized by JsonUtility, showing the JSON shape that
        // MoreGameData parses.
        MoreGameData moreGameData = new MoreGameData();

        List<MoreGameItem> items = new List<MoreGameItem>();

        items.Add(new MoreGameItem() { GameID = "1", GameName = "Game 1", IconUrl = "www.google.com" });
        items.Add(new MoreGameItem() { GameID = "2", GameName = "Game 2", IconUrl = "www.google.com1" });

        moreGameData.items = items;

        string json = JsonUtility.ToJson(moreGameData);

        Debug.LogWarning(json);
    }
}
