// The host's scenes: what Unity's scene files would hold for each scene, built in code.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Builds every scene's Constants as the free build's scenes hold them.</summary>
    public static bool Free;

    /// <summary>
    /// Builds the named scene's objects from scratch. Names are matched exactly and
    /// case-sensitively, so a name missing from the switch still gets the common objects and only
    /// logs an error.
    /// </summary>
    public static void Build(string scene)
    {
        Common();
        switch (scene)
        {
            case "Logo": Logo(); break;
            case "Menu": Menu(); break;
            case "Story": Story(); break;
            case "IntroGame": IntroGame(); break;
            case "InGame": InGame(); break;
            case "FinalStory": FinalStory(); break;
            case "Ending": Ending("Ending"); break;
            case "FinalEnding": Ending("FinalEnding"); break;
            case "Credits": Credits(); break;
            default: Debug.LogError("no scene " + scene); break;
        }
    }

    /// <summary>What every scene holds: the camera, the popup root, sound and the managers.</summary>
    static void Common()
    {
        Make.Add<Camera>("Main Camera", null, "MainCamera");
        Make.UI("Canvas").tag = "PopupRoot";
        SoundManager sound = Make.Add<SoundManager>("SoundManager");
        sound.audioBgm = Make.Add<AudioSource>("Bgm", sound.transform);
        sound.audioSfx = Make.Add<AudioSource>("Sfx", sound.transform);
        // Free is read here at build time, so it must be set before the first scene is built;
        // Program sets it from the command line before calling Host.Start.
        Make.Add<Constants>("Constants").isFreeVersion = Free;
        GPGSManager gpgs = Make.Add<GPGSManager>("GPGSManager");
        // Each public field of GPGS.Leaderboard whose name begins with achievement_ holds an
        // achievement id. The rest of its name decides which list the id joins and what threshold
        // it gets.
        foreach (FieldInfo id in typeof(GPGS.Leaderboard).GetFields().Where(f => f.Name.StartsWith("achievement_")))
        {
            string key = id.Name.Substring("achievement_".Length);
            // The first matching word wins, and the result is the name of a public list field on
            // GPGSManager, used as it stands. A key with none of these words gives null and is
            // skipped below.
            string list = key.Contains("best_score") ? "_bestScore" : key.Contains("spider_tab") ? "_sipderTab"
                : key.Contains("monster_kill") ? "_monsterKill" : key.Contains("player_dead") ? "_playerDead"
                : key.Contains("item_dia") ? "_itemDia" : key.Contains("item_key") ? "_itemKey"
                : key.Contains("skill_use") ? "_skillUse" : key.Contains("gold_box") ? "_goldBox"
                : key.Contains("object_click") ? "_object" : null;
            if (list == null) continue;
            string last = key.Split('_').Last();
            // A field named achievement_monster_kill_100 gives key monster_kill_100, list
            // _monsterKill and value 100. A name whose last word is not a whole number gets value
            // 1.
            int value = int.TryParse(last, out int n) ? n : 1;
            var achievements = (System.Collections.Generic.List<GPGSManager.achievementData>)typeof(GPGSManager).GetField(list).GetValue(gpgs);
            achievements.Add(new GPGSManager.achievementData { id = (string)id.GetValue(null), value = value });
        }
        // Every achievement list is then sorted by value, lowest first, so thresholds run low to
        // high whatever order GetFields returned.
        foreach (FieldInfo f in typeof(GPGSManager).GetFields().Where(f => f.FieldType == typeof(System.Collections.Generic.List<GPGSManager.achievementData>)))
            ((System.Collections.Generic.List<GPGSManager.achievementData>)f.GetValue(gpgs)).Sort((a, b) => a.value.CompareTo(b.value));
    }

    static void Logo()
    {
        LogoPanel panel = Make.Add<LogoPanel>("LogoPanel");
        panel._logoImage = Make.Add<Image>("Logo", panel.transform);
    }

    static void Menu()
    {
        MenuPanel panel = Make.Add<MenuPanel>("MenuPanel");
        panel._titleList = new[] { Make.Obj("Title_ko", panel.transform), Make.Obj("Title_en", panel.transform), Make.Obj("Title_ja", panel.transform) };
        panel._txtScore = Make.Text("Score", panel.transform);
        Make.Fill(panel);
        Text label = Make.Text("Label", panel.transform);
        Make.Set(label.gameObject.AddComponent<UITextHelper>(), "languageKey", "text_label_menu");
    }
}
