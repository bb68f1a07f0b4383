/*
 * Keeps persistent progress in PlayerPrefs behind static getters and adders. It covers upgrade
 * cost formulas for depth, net and offline level, the coin balance, a first-run flag, per-fish
 * unlock flags and the offline time span. Each Set or Add method adds a delta to the stored value
 * rather than overwriting it.
 */
using System;
using UnityEngine;

public class GameData
{
    public const string SCENE_GAME = "SCENE_GAME";
    public static bool ShowEnglishVersion = false;
    public const string COIN = "COIN";
    public const string DEEP = "DEEP";
    public const string NET = "NET";
    public const string OFF = "OFF";
    public const string FISH = "FISH";
    public const string IS_FIRST_GAME = "IS_FIRST_GAME";
    public const string LOG_IN_TIME = "LOG_IN_TIME";
    public const string LOG_OUT_TIME = "LOG_OUT_TIME";
    public const int INITIAL_COIN = 0;
    public const int MAX_COIN = 10000000;
    public const int INITIAL_DEEP = 20;
    public const int INITIAL_NET = 5;
    public const int INITIAL_OFF = 100;
    public const int MAX_DEEP = 300;
    public const int MAX_NET = 50;
    public const int MAX_OFF = 1000;

    // AudioManager child indices of the panels' clips: btn is the click clip.
    public enum Sound
    {
        btn = (int) global::Sound.CLICK,
        open = 11,
        /// <summary>
        /// claim follows open and so takes 12.
        /// </summary>
        claim
    }

    public static void UnlockWhichFish(int which)
    {
        // Each fish has its own key: FISH followed by the number, e.g. FISH7.
        PlayerPrefs.SetInt(FISH + which, 1);
    }

    public static bool IsWhichFishUnlock(int which)
    {
        return PlayerPrefs.GetInt(FISH + which, 0) == 1;
    }

    // Dep每一层需要的金币公式
    public static int CurrentDeepNeedCoin()
    {
        // At depth 20 this is 100 + 2^0 - 1 = 100; at depth 30 it is 400 + 2^(10^0.55 ≈ 3.55) ≈
        // 411.7, truncated to 411, minus 1, giving 410.
        return (int) (Mathf.Pow(10 + GetDeep() - INITIAL_DEEP, 2) +
                      Mathf.Pow(2, Mathf.Pow(GetDeep() - INITIAL_DEEP, 0.55f))) - 1;
    }

    public static int GetDeep()
    {
        return PlayerPrefs.GetInt(DEEP, INITIAL_DEEP);
    }

    public static void SetDeep(int delDeep)
    {
        int currDeep = GetDeep();
        currDeep += delDeep;
        PlayerPrefs.SetInt(DEEP, currDeep);
    }

    // net每一层需要的金币公式
    public static int CurrentNetNeedCoin()
    {
        // Net 5 costs 0 + 2^0 + 99 = 100; net 6 costs 1 + 1.41, truncated to 2, plus 99, giving
        // 101.
        return (int) (Mathf.Pow(GetNet() - INITIAL_NET, 4) + Mathf.Pow(2, (GetNet() - INITIAL_NET) * 0.5f)) + 99;
    }

    public static int GetNet()
    {
        return PlayerPrefs.GetInt(NET, INITIAL_NET);
    }

    public static void SetNet(int delNet)
    {
        int currNet = GetNet();
        currNet += delNet;
        PlayerPrefs.SetInt(NET, currNet);
    }

    // 离线深度花费
    public static int CurrentOffNeedCoin()
    {
        // Offline level 100 costs 100; level 110 costs 400.
        return (int) Mathf.Pow(10 + GetOff() - INITIAL_OFF, 2);
    }

    public static int GetOff()
    {
        return PlayerPrefs.GetInt(OFF, INITIAL_OFF);
    }

    public static void SetOff(int delOff)
    {
        int currOff = GetOff();
        currOff += delOff;
        PlayerPrefs.SetInt(OFF, currOff);
    }

    // coin相关
    public static int GetCoin()
    {
        // Reads are capped at MAX_COIN even if a larger value is stored.
        return PlayerPrefs.GetInt(COIN, INITIAL_COIN) >= MAX_COIN ? MAX_COIN : PlayerPrefs.GetInt(COIN, INITIAL_COIN);
    }

    public static void AddCoin(int delCoin)
    {
        int currCoin = GetCoin();
        currCoin += delCoin;
        // The sum starts from the capped read, so adding to a balance at the cap starts from
        // MAX_COIN.
        PlayerPrefs.SetInt(COIN, currCoin);
    }

    // 初次游玩
    public static bool IsFirstGame()
    {
        // The default is 1, so a fresh install counts as a first game until SetFirstGameAsFalse is
        // called.
        return PlayerPrefs.GetInt(IS_FIRST_GAME, 1) == 1;
    }

    public static void SetFirstGameAsFalse()
    {
        PlayerPrefs.SetInt(IS_FIRST_GAME, 0);
    }

    // 离线时间
    public static void SetLogOutTime()
    {
        PlayerPrefs.SetString(LOG_OUT_TIME, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static int GetOffLineDurationByMin()
    {
        // No stored logout time means no offline time.
        if (PlayerPrefs.GetString(LOG_OUT_TIME, string.Empty).CompareTo(String.Empty) == 0)
        {
            return 0;
        }

        DateTime myLastLoginTime = Convert.ToDateTime(PlayerPrefs.GetString(LOG_OUT_TIME, string.Empty));
        DateTime currentDateTime = DateTime.Now;
        TimeSpan lastLoginTimeTs = new TimeSpan(myLastLoginTime.Ticks);
        TimeSpan currentDateTimeTs = new TimeSpan(currentDateTime.Ticks);
        // Duration() makes the difference positive whichever time is later, and the minutes are
        // truncated.
        int duration = (int) lastLoginTimeTs.Subtract(currentDateTimeTs).Duration().TotalMinutes;
        // Offline time is capped at 24 hours, i.e. 1440 minutes.
        return duration > 24 * 60 ? 24 * 60 : duration;
    }
}
