/*
 * Opens the menu's popups by host command lines and checks GameData, PlayerPrefs, sound mutes and
 * printed messages. Settings are toggled and then either confirmed or dropped, and a language
 * choice is followed through the restart it causes. The cloud record is written with a distinct
 * value for each saved property, cleared, and read back. Counter-driven achievements are checked
 * for a single report and for a retry after an offline failure.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The menu's popups: settings, language, cloud save, and the achievements behind them.</summary>
public class PopupTests : Play
{
    [Fact]
    public void SettingsAreSavedAndAppliedOnOkAndDiscardedOnClose()
    {
        // Closing without OK discards the toggles, so background music stays on at 1.
        Do("wait 4", "click MenuPanel onOptionClick", "click GameSettingPopup bgm_off", "click GameSettingPopup sound_off", "click GameSettingPopup onClose");
        Assert.Equal(1, GameData.optionBgm);
        // Only this round's toggles apply: sfx stays at 1 because the earlier sound_off was
        // dropped, and the mutes follow the stored options.
        Do("click MenuPanel onOptionClick", "click GameSettingPopup bgm_off", "click GameSettingPopup shake_off", "click GameSettingPopup onOk");
        Assert.Equal(0, GameData.optionBgm);
        Assert.Equal(0, GameData.optionShake);
        Assert.Equal(1, GameData.optionSfx);
        Assert.True(SoundManager.instance.audioBgm.mute);
        Assert.False(SoundManager.instance.audioSfx.mute);
    }

    [Fact]
    public void LanguageChangeRestartsAtTheLogoInThatLanguage()
    {
        Do("wait 4", "click MenuPanel onOptionClick", "click GameSettingPopup onLanguageClick", "click LanguagePopup onLanguageClick ja-JP");
        // Confirming restarts at the logo, and five seconds later the menu shows its label in
        // Japanese.
        string seen = Do("click ComfirmPopup onYesClick", "wait 5", "screen");
        Assert.Contains("scene Logo", seen);
        Assert.Contains("[scene Menu]", seen);
        Assert.Contains("Label: タップしてスタート", seen);
        Assert.NotNull(GameObject.Find("Title_ja"));
        Assert.Equal("ja-JP", GameData.optionLanguage);
    }

    /// <summary>
    /// These are the names of GameData properties, read by reflection, that the cloud record must
    /// carry.
    /// </summary>
    static readonly string[] saved =
    {
        "removeAds", "goldBoxOpen", "objectOpen", "skillUse", "bossDead", "monsterDead", "playerDead", "curGameScore", "endingGame",
        "continueGame", "stageLevel", "monsterLevel", "totalMoney", "totalItemHp", "totalItemMp", "totalItemKey", "totalItemDia", "money",
        "itemHp", "itemMp", "itemKey", "itemDia", "upgradeHelmet", "upgradeArmor", "upgradeNecklace", "upgradeShield", "upgradeSword",
        "upgradePants", "upgradeShoes", "pointStr", "pointDex", "pointInt", "pointHp", "pointMp", "pointDef", "optionBgm", "optionSfx",
        "optionVibrate", "optionWeather", "optionShake", "equipSkill01", "equipSkill02", "equipTreasure01", "equipTreasure02",
        "equipTreasure03", "finalStory", "finalEndingGame", "infiniteStage",
    };

    static void SetAll(System.Func<int, long> value)
    {
        for (int i = 0; i < saved.Length; i++)
        {
            PropertyInfo p = typeof(GameData).GetProperty(saved[i]);
            // Long properties take the value as it is, and the rest take it narrowed to int, which
            // is why Value gives large numbers only to long properties.
            p.SetValue(null, p.PropertyType == typeof(long) ? value(i) : (object)(int)value(i));
        }
    }

    /// <summary>Each field's own value; the gold ones past the int range.</summary>
    static long Value(int i) => typeof(GameData).GetProperty(saved[i]).PropertyType == typeof(long) ? 3_000_000_000L + i : i + 2;

    [Fact]
    public void CloudSaveThenLoadRestoresEveryFieldOfTheRecord()
    {
        Do("wait 4");
        // Each property gets its own value: 2 at index 0 if it is an int, or 3,000,000,017 for a
        // long at index 17, which is above int's 2,147,483,647. A swapped or narrowed field
        // therefore fails the check after loading.
        SetAll(Value);
        GameData.selectCharacter = "Wizard";
        GameData.setTreasureItem(4);
        Assert.Contains("Game saved.", Do("click MenuPanel onCloudClick", "click CloudSavePopup onSaveClick", "screen"));

        // Everything is zeroed and the hero is changed, so only the load can bring the saved
        // values back.
        SetAll(i => 0);
        GameData.selectCharacter = "Knight";
        Assert.Contains("Game loaded.", Do("click ComfirmPopup onOkClick", "click CloudSavePopup onLoadClick", "screen"));
        // Convert.ToInt64 lets int and long properties both compare with Value(i), and the
        // assertion message names the field that fails.
        for (int i = 0; i < saved.Length; i++)
            Assert.True(System.Convert.ToInt64(typeof(GameData).GetProperty(saved[i]).GetValue(null)) == Value(i), saved[i]);
        Assert.Equal("Wizard", GameData.selectCharacter);
        Assert.NotEqual(-1, GameData.getTreasureItem(4));

        // with no network the slot does not open: the wait popup closes and the failure is told
        GooglePlayGames.PlayGamesPlatform.Offline = true;
        Assert.Contains("Message: Save failed.", Do("click ComfirmPopup onOkClick", "click CloudSavePopup onSaveClick", "screen"));
        Assert.False(PopupManager.instance.CheckShow("GameStopPopup"));
        Assert.Contains("Message: Load failed.", Do("click ComfirmPopup onOkClick", "click CloudSavePopup onLoadClick", "screen"));
        Assert.False(PopupManager.instance.CheckShow("GameStopPopup"));
    }

    [Fact]
    public void SignedOutTheCloudPopupShowsLoginAndSaveDoesNothing()
    {
        Do("wait 4", "click MenuPanel onCloudClick", "click CloudSavePopup onLogoutClick");
        // After logout the login button shows, and saving opens no wait popup and reports nothing.
        Assert.NotNull(GameObject.Find("_loginButton"));
        string seen = Do("click CloudSavePopup onSaveClick", "screen");
        Assert.DoesNotContain("popup GameStopPopup", seen);
        Assert.DoesNotContain("saved game", seen);
    }

    [Fact]
    public void ACounterPastAThresholdUnlocksItsAchievementOnce()
    {
        Do("wait 4");
        GameData.monsterDead = 10;
        GameData.monsterDead = 11;
        string id = GPGS.Leaderboard.achievement_monster_kill_10;
        // The counter passes 10 twice, at 10 and at 11, but the report is printed on a single
        // line.
        Assert.Single(output.ToString().Split('\n'), line => line.Contains("achievement " + id));
        Assert.DoesNotContain("achievement " + GPGS.Leaderboard.achievement_monster_kill_50, output.ToString());
        Assert.Contains(id, PlayerPrefs.GetString(PrefsKey.unlockAchievement));

        // a report that fails is not kept as sent, so the next count sends it again
        string fifty = GPGS.Leaderboard.achievement_monster_kill_50;
        GooglePlayGames.PlayGamesPlatform.Offline = true;
        GameData.monsterDead = 50;
        Assert.DoesNotContain(fifty, PlayerPrefs.GetString(PrefsKey.unlockAchievement));
        GooglePlayGames.PlayGamesPlatform.Offline = false;
        GameData.monsterDead = 51;
        Assert.Contains(fifty, PlayerPrefs.GetString(PrefsKey.unlockAchievement));
    }
}
