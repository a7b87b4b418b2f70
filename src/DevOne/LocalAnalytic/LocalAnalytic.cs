using System;
using DevOne.Patterns;
using UnityEngine;

namespace DevOne.LocalAnalytic
{
    /// <summary>
    /// Counts launches, days played, launches today and seconds played today, kept in PlayerPrefs. A launch is counted
    /// once, when the managers wake; a launch on a new day starts the day's counts again.
    /// </summary>
    public class LocalAnalytic : Singleton<LocalAnalytic>
    {
        public int logAppNumber;
        public int logAppDay;
        public int logAppNumberInDay;
        public float timeInGameToDay;

        public override void InitInAwake()
        {
            logAppNumber = PlayerPrefs.GetInt("LocalAnalytic_AppNumber", 0) + 1;
            logAppDay = PlayerPrefs.GetInt("LocalAnalytic_AppDay", 0);
            logAppNumberInDay = PlayerPrefs.GetInt("LocalAnalytic_AppNumberInDay", 0) + 1;
            timeInGameToDay = PlayerPrefs.GetFloat("LocalAnalytic_TimeInGameToDay", 0);

            string today = DateTime.Now.ToString("yyyy-MM-dd");
            if (PlayerPrefs.GetString("LocalAnalytic_LastDay", "") != today)
            {
                logAppDay++;
                logAppNumberInDay = 1;
                timeInGameToDay = 0;
                PlayerPrefs.SetString("LocalAnalytic_LastDay", today);
            }

            PlayerPrefs.SetInt("LocalAnalytic_AppNumber", logAppNumber);
            PlayerPrefs.SetInt("LocalAnalytic_AppDay", logAppDay);
            PlayerPrefs.SetInt("LocalAnalytic_AppNumberInDay", logAppNumberInDay);
            PlayerPrefs.SetFloat("LocalAnalytic_TimeInGameToDay", timeInGameToDay);
        }

        private void Update()
        {
            timeInGameToDay += Time.unscaledDeltaTime;
            PlayerPrefs.SetFloat("LocalAnalytic_TimeInGameToDay", timeInGameToDay);
        }
    }
}
