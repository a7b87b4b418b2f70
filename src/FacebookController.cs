/*
 * Forwards gameplay milestones, replays and purchases to Facebook App Events through the Facebook
 * Unity SDK. One instance survives scene loads as a static singleton. Start initializes the SDK
 * and activates the app, and other code then calls the Post/Log methods, which each build an event
 * name or a parameter dictionary and log it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using DevOne.LocalAnalytic;
using DevOne.Patterns;
using DevOne;

public class FacebookController : MonoBehaviour
{
	public static FacebookController Instance;

	/// <summary>
	/// Keeps the first instance and destroys any later copy, so reloading a scene that holds this
	/// component leaves only one.
	/// </summary>
	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else if (Instance != this)
		{
			Destroy(this.gameObject);
		}
	}

	private void Start()
	{
		FB.Init(OnInitComplete, OnHideUnity);

		// ActivateApp needs an initialized SDK, so if Init has not finished yet it is deferred to
		// a second Init callback.
		if (FB.IsInitialized)
			FB.ActivateApp();
		else
			FB.Init(() => { FB.ActivateApp(); });
	}

	private void OnHideUnity(bool isUnityShown)
	{
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Y))
			PostArcadeModeUnlock(2);
	}

	private static InitDelegate nn;

	private void OnInitComplete()
	{
	}

	public void LogEvent(string eventName, float valueToSum)
	{
		FB.LogAppEvent(
			eventName, valueToSum);
	}

	public void PostArcadeModeUnlock(int level)
	{
		FB.LogAppEvent(
		  "LEVEL_" + level, 1);
	}

	public void PostEndlessModeUnlock(int level)
	{
		var parameters = new Dictionary<string, object>();

		parameters[AppEventParameterName.ContentID] = "EndLessMode";
		parameters[AppEventParameterName.Description] = "Player Complete level at Endless mode";
		parameters[AppEventParameterName.Success] = "1";

		FB.LogAppEvent(
			AppEventName.AchievedLevel, parameters: parameters);
	}

	public void PostReplayLevel(string type, int level)
	{
		// A type of "A" with level 3 gives the event name "RAL_3", logged with value 1.
		string r = "R" + type + "L_" + level;
		Debug.Log("HHHHHHHHHHHH PostReplayLevel" + r);
		FB.LogAppEvent(
			r, 1);
	}

	public void PostBuyedInApp(string packCoinName, float priceAmount)
	{
		var parameters = new Dictionary<string, object>();
		parameters["stickman.fight.epic.battle"] = packCoinName;
		FB.LogPurchase(priceAmount, "USD", parameters);
	}

	public void LogPurchasedEvent(int numItems, string contentType,
		string contentId, string currency, float price)
	{
		FB.LogAppEvent(
		   "ITEM_"+contentType +"_" +contentId, 
			1);
	}
}
