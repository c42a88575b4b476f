/*
 * Wraps Google Play Games sign-in, the leaderboard and achievements behind Unity's Social API.
 * Awake runs Init, which activates the Play Games platform, reloads the ids of achievements
 * already unlocked, and tries a login. onAchievement compares a reported count with the threshold
 * list for its type and unlocks each entry reached. Unlocked ids are kept in _unlockList and saved
 * to prefs so they are not reported again. Reports, sign-out and the UI calls do nothing unless
 * the local user is signed in.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using System;
using GooglePlayGames.BasicApi;

public class GPGSManager : MonoSingleton<GPGSManager>
{

    /// <summary>
    /// One threshold: id is the achievement to unlock and value is the count that unlocks it; the
    /// public lists below can be filled in the Inspector.
    /// </summary>
    [System.Serializable]
    public struct achievementData
    {
        public string id;
        public int value;
    }

    private System.Action<bool> _loginCallback;

    public List<achievementData> _bestScore = new List<achievementData>();
    public List<achievementData> _sipderTab = new List<achievementData>();
    public List<achievementData> _monsterKill = new List<achievementData>();
    public List<achievementData> _playerDead = new List<achievementData>();
    public List<achievementData> _itemDia = new List<achievementData>();
    public List<achievementData> _itemKey = new List<achievementData>();
    public List<achievementData> _skillUse = new List<achievementData>();
    public List<achievementData> _goldBox = new List<achievementData>();
    public List<achievementData> _object = new List<achievementData>();

    private List<string> _unlockList = new List<string>();

    void Awake()
    {
        Init();
    }

    public bool isLogin
    {
        get
        {
            return Social.localUser.authenticated;
        }
    }

    public override void Init()
    {
        if (Social.localUser.authenticated) return;

        // Saved games are enabled in the client configuration, which is set before Activate makes
        // Play Games the active Social platform.
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration _clientConfiguration = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(_clientConfiguration);
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();
        loadPrefs();

        // The start-up login passes no callback, so its result can only be seen through isLogin.
        Login(null);
    }

    public void Login(System.Action<bool> callBack = null)
    {
        // The callback is replaced even when already signed in, and in that case it is called
        // at once with success.
        _loginCallback = callBack;

        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(LoginCallBack);
        }
        else LoginCallBack(true);
    }

    public void LoginCallBack(bool result)
    {
        // When no callback was given, the login result is dropped.
        if (_loginCallback != null)
        {
            _loginCallback(result);
        }
    }

    public void Logout()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
        }

    }

    public void showLeaderBoard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void showAchievement()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    void unlockAchievement(string id)
    {
        if (!Social.localUser.authenticated) return;

        // The id is recorded before the report so it is sent once; a failed report drops it again,
        // so it is retried later.
        _unlockList.Add(id);
        Social.ReportProgress(id, 100.0f, (bool success) =>
        {
            if (!success) _unlockList.Remove(id);
            savePrefs();
        });
    }

    void savePrefs()
    {
        string tempS = string.Empty;
        // Ids are joined with commas and no trailing comma: a list of "a" and "b" is stored as
        // "a,b".
        for (int i = 0; i < _unlockList.Count; i++)
        {
            tempS += _unlockList[i];
            if (i < _unlockList.Count - 1)
            {
                tempS += ",";
            }
        }

        PrefsUtil.SetString(PrefsKey.unlockAchievement, tempS);
    }

    public void loadPrefs()
    {
        string[] temp = PrefsUtil.GetString(PrefsKey.unlockAchievement).Split(',');
        if (temp.Length == 0) return;

        // The stored ids replace the list rather than being merged into it.
        _unlockList.Clear();
        for (int i = 0; i < temp.Length; i++)
        {
            _unlockList.Add(temp[i]);
        }
    }

    bool getUnlock(string id)
    {

        return _unlockList.FindIndex(o => o.Equals(id)) >= 0;

    }

    public void onLeaderBoard(int score)
    {
        if (!Social.localUser.authenticated) return;

        // The report's result is ignored, so a failed score report is not retried.
        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) => { });
    }

    public void onAchievement(eAchievementType type, int value)
    {
        List<achievementData> achievementList = getAchievementData(type);

        for (int i = 0; i < achievementList.Count; i++)
        {
            // Ids already unlocked are skipped, and each threshold not yet reached waits for a
            // later report: thresholds 10 and 50 with value 30 unlock only the first.
            if (getUnlock(achievementList[i].id)) continue;

            if (achievementList[i].value <= value)
            {
                unlockAchievement(achievementList[i].id);
            }
        }
    }

    public void onStageClear()
    {
        unlockAchievement("YOUR_ACHIEVEMENT_ID");
    }

    List<achievementData> getAchievementData(eAchievementType type)
    {
        switch (type)
        {
            case eAchievementType.BestScore: return _bestScore;
            case eAchievementType.SpiderTab: return _sipderTab;
            case eAchievementType.MonsterKill: return _monsterKill;
            case eAchievementType.PlayerDead: return _playerDead;
            case eAchievementType.ItemDia: return _itemDia;
            case eAchievementType.itemKey: return _itemKey;
            case eAchievementType.SkillUse: return _skillUse;
            case eAchievementType.GoldBox: return _goldBox;
            case eAchievementType.Object: return _object;
            default: return null;
        }
    }
}
