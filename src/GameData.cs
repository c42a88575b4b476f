/*
 * Holds game state as static members of a single class. Most properties read and write device
 * preferences through PrefsUtil under a PrefsKey key and return a per-property default when
 * nothing is stored. Others, such as the pause and spawn flags, current HP and MP, and the boost
 * and treasure fields, live only in memory. Several setters also report the newly stored value to
 * GPGSManager as achievement progress, and the score setter also tells listeners to refresh the
 * HUD. The treasure helpers turn a treasure's table entry into the matching in-memory bonus field,
 * and formatted keys store flags for each item and each tutorial.
 */
using System;
using UnityEngine;

public class GameData
{
    /// <summary>
    /// Auto-properties and plain fields like these are kept in memory only, so they start from
    /// their initial values again each time the app starts.
    /// </summary>
    public static bool scroll { get; set; }
    
    public static bool pause { get; set; }

    public static bool spawn { get; set; }

    public static int curMp { get; set; }

    public static int curHp { get; set; }

    /// <summary>
    /// Starts at 1 in memory and is separate from the persisted stageLevel and monsterLevel.
    /// </summary>
    public static int level = 1;

    public static float placeLeft = -8.5f;

    public static float placeRight = 8.5f;

    public static bool newGame { get; set; }
    
    public static int totalMonster;

    public static int curGameScore
    {
        // Persisted, so the score survives restarts until overwritten; reads 0 when nothing is
        // stored.
        get { return PrefsUtil.GetInt(PrefsKey.curGameScore, 0); }
        // Each assignment stores the value, passes it to the BestScore achievement and sends a
        // "hud_score" message with no payload, so even assigning an unchanged score makes both
        // calls.
        set { PrefsUtil.SetInt(PrefsKey.curGameScore, value);
              MonoSingleton<GPGSManager>.instance.onAchievement(eAchievementType.BestScore, value);
              MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_score", null));
       }
    }

    public static int removeAds
    {
        get { return PrefsUtil.GetInt(PrefsKey.removeAds, 0); }
        set { PrefsUtil.SetInt(PrefsKey.removeAds, value); }
    }
    
    public static string selectCharacter
    {
        // Stored as an enum member's name, so with nothing stored it reads the name of
        // eCharType.Knight; callers that compare or parse it must use the same names.
        get { return PrefsUtil.GetString(PrefsKey.selectCharacter, eCharType.Knight.ToString()); }
        set { PrefsUtil.SetString(PrefsKey.selectCharacter, value); }
    }

     public static int finalStory
    {
        get { return PrefsUtil.GetInt(PrefsKey.finalStory, 0); }
        set { PrefsUtil.SetInt(PrefsKey.finalStory, value); }
    }

    public static int finalEndingGame
    {
        get { return PrefsUtil.GetInt(PrefsKey.finalEndingGame, 0); }
        set { PrefsUtil.SetInt(PrefsKey.finalEndingGame, value); }
    }
    
    public static int endingGame
    {
        get { return PrefsUtil.GetInt(PrefsKey.endingGame, 0); }
        set { PrefsUtil.SetInt(PrefsKey.endingGame, value); }
    }

    public static int continueGame
    {
        get { return PrefsUtil.GetInt(PrefsKey.continueGame, 0); }
        set { PrefsUtil.SetInt(PrefsKey.continueGame, value); }
    }
    
    public static int stageLevel
    {
        // Stage level and monster level read 1, not 0, when nothing is stored.
        get { return PrefsUtil.GetInt(PrefsKey.stageLevel, 1); }
        set { PrefsUtil.SetInt(PrefsKey.stageLevel, value); }
    }


    public static int infiniteStage
    {
        get { return PrefsUtil.GetInt(PrefsKey.infiniteStage, 0); }
        set { PrefsUtil.SetInt(PrefsKey.infiniteStage, value); }
    }

    public static int monsterLevel
    {
        get { return PrefsUtil.GetInt(PrefsKey.monsterLevel, 1); }
        set { PrefsUtil.SetInt(PrefsKey.monsterLevel, value); }
    }

    public static int goldBoxOpen
    {
        get { return PrefsUtil.GetInt(PrefsKey.goldBoxOpen, 0); }
        set { PrefsUtil.SetInt(PrefsKey.goldBoxOpen, value); 
              // Passes goldBoxOpen, which reads back the value just written, so the achievement
              // gets the stored count, e.g. setting 4 reports 4. objectOpen, skillUse,
              // monsterDead, playerDead, itemKey and itemDia follow the same pattern; bossDead,
              // money and the totals report nothing.
              MonoSingleton<GPGSManager>.instance.onAchievement(eAchievementType.GoldBox, goldBoxOpen); 
        }
    }

    public static int objectOpen
    {
        get { return PrefsUtil.GetInt(PrefsKey.objectOpen, 0); }
        set { PrefsUtil.SetInt(PrefsKey.objectOpen, value);
              MonoSingleton<GPGSManager>.instance.onAchievement(eAchievementType.Object, objectOpen); }
    }

    public static int skillUse
    {
        get { return PrefsUtil.GetInt(PrefsKey.skillUse, 0); }
        set { PrefsUtil.SetInt(PrefsKey.skillUse, value);
              MonoSingleton<GPGSManager>.instance.onAchievement(eAchievementType.SkillUse, skillUse); }
    }

    public static int bossDead
    {
        get { return PrefsUtil.GetInt(PrefsKey.bossDead, 0); }
        set { PrefsUtil.SetInt(PrefsKey.bossDead, value); }
    }

    public static int monsterDead
    {
        get { return PrefsUtil.GetInt(PrefsKey.monsterDead, 0); }
        set { PrefsUtil.SetInt(PrefsKey.monsterDead, value); 
              MonoSingleton<GPGSManager>.instance.onAchievement(eAchievementType.MonsterKill, monsterDead); }
    }

    public static int playerDead
    {
        get { return PrefsUtil.GetInt(PrefsKey.playerDead, 0); }
        set { PrefsUtil.SetInt(PrefsKey.playerDead, value);
              MonoSingleton<GPGSManager>.instance.onAchievement(eAchievementType.PlayerDead, playerDead); }
    }

    /// <summary>
    /// Money values use the long getter and setter, unlike the int counters around them.
    /// </summary>
    public static long totalMoney
    {
        get { return PrefsUtil.GetLong(PrefsKey.totalMoney, 0); }
        set { PrefsUtil.SetLong(PrefsKey.totalMoney, value); }
    }

    public static int totalItemHp
    {
        // totalItemHp, totalItemMp, itemHp, itemMp and itemKey read 1 when nothing is stored,
        // while totalItemKey, totalItemDia and itemDia read 0.
        get { return PrefsUtil.GetInt(PrefsKey.totalItemHp, 1); }
        set { PrefsUtil.SetInt(PrefsKey.totalItemHp, value); }
    }

    public static int totalItemMp
    {
        get { return PrefsUtil.GetInt(PrefsKey.totalItemMp, 1); }
        set { PrefsUtil.SetInt(PrefsKey.totalItemMp, value); }
    }

    public static int totalItemKey
    {
        get { return PrefsUtil.GetInt(PrefsKey.totalItemKey, 0); }
        set { PrefsUtil.SetInt(PrefsKey.totalItemKey, value); }
    }

    public static int totalItemDia
    {
        get { return PrefsUtil.GetInt(PrefsKey.totalItemDia, 0); }
        set { PrefsUtil.SetInt(PrefsKey.totalItemDia, value); }
    }

    public static long money
    {
        get { return PrefsUtil.GetLong(PrefsKey.money, 0); }
        set { PrefsUtil.SetLong(PrefsKey.money, value); }
    }

    public static int itemHp
    {
        get { return PrefsUtil.GetInt(PrefsKey.itemHp, 1); }
        set { PrefsUtil.SetInt(PrefsKey.itemHp, value); }
    }

    public static int itemMp
    {
        get { return PrefsUtil.GetInt(PrefsKey.itemMp, 1); }
        set { PrefsUtil.SetInt(PrefsKey.itemMp, value); }
    }

    public static int itemKey
    {
        get { return PrefsUtil.GetInt(PrefsKey.itemKey, 1); }
        set { PrefsUtil.SetInt(PrefsKey.itemKey, value);
              MonoSingleton<GPGSManager>.instance.onAchievement(eAchievementType.itemKey, itemKey); 
        }
    }

    public static int itemDia
    {
        get { return PrefsUtil.GetInt(PrefsKey.itemDia, 0); }
        set { PrefsUtil.SetInt(PrefsKey.itemDia, value); 
              MonoSingleton<GPGSManager>.instance.onAchievement(eAchievementType.ItemDia, itemDia);}
    }

    public static int upgradeHelmet
    {
        // Every upgrade slot reads level 1 when nothing is stored.
        get { return PrefsUtil.GetInt(PrefsKey.upgradeHelmet, 1); }
        set { PrefsUtil.SetInt(PrefsKey.upgradeHelmet, value); }
    }

    public static int upgradeArmor
    {
        get { return PrefsUtil.GetInt(PrefsKey.upgradeArmor, 1); }
        set { PrefsUtil.SetInt(PrefsKey.upgradeArmor, value); }
    }

    public static int upgradeNecklace
    {
        get { return PrefsUtil.GetInt(PrefsKey.upgradeNecklace, 1); }
        set { PrefsUtil.SetInt(PrefsKey.upgradeNecklace, value); }
    }

    public static int upgradeShield
    {
        get { return PrefsUtil.GetInt(PrefsKey.upgradeShield, 1); }
        set { PrefsUtil.SetInt(PrefsKey.upgradeShield, value); }
    }

    public static int upgradeSword
    {
        get { return PrefsUtil.GetInt(PrefsKey.upgradeSword, 1); }
        set { PrefsUtil.SetInt(PrefsKey.upgradeSword, value); }
    }

    public static int upgradePants
    {
        get { return PrefsUtil.GetInt(PrefsKey.upgradePants, 1); }
        set { PrefsUtil.SetInt(PrefsKey.upgradePants, value); }
    }

    public static int upgradeShoes
    {
        get { return PrefsUtil.GetInt(PrefsKey.upgradeShoes, 1); }
        set { PrefsUtil.SetInt(PrefsKey.upgradeShoes, value); }
    }

    /// <summary>
    /// Maps an item type to its upgrade property. Any type without a case returns 1, the same value
    /// an unstored slot reads.
    /// </summary>
    public static int getUpgradeLevel(eItemType type)
    {
        switch (type)
        {
            case eItemType.Helmet:   return upgradeHelmet;
            case eItemType.Armor:    return upgradeArmor;
            case eItemType.Necklace: return upgradeNecklace;
            case eItemType.Shield:   return upgradeShield;
            case eItemType.Sword:    return upgradeSword;
            case eItemType.Pants:    return upgradePants;
            case eItemType.Shoes:    return upgradeShoes;
        }

        return 1;
    }

    /// <summary>
    /// Types without a case are ignored, so nothing is stored for them.
    /// </summary>
    public static void setUpgradeLevel(eItemType type, int level)
    {
        switch (type)
        {
            case eItemType.Helmet:   upgradeHelmet   = level; break;
            case eItemType.Armor:    upgradeArmor    = level; break;
            case eItemType.Necklace: upgradeNecklace = level; break;
            case eItemType.Shield:   upgradeShield   = level; break;
            case eItemType.Sword:    upgradeSword    = level; break;
            case eItemType.Pants:    upgradePants    = level; break;
            case eItemType.Shoes:    upgradeShoes    = level; break;
        }
    }

    public static int pointStr
    {
        // Stat points read 0 when nothing is stored.
        get { return PrefsUtil.GetInt(PrefsKey.pointStr, 0); }
        set { PrefsUtil.SetInt(PrefsKey.pointStr, value); }
    }

    public static int pointDex
    {
        get { return PrefsUtil.GetInt(PrefsKey.pointDex, 0); }
        set { PrefsUtil.SetInt(PrefsKey.pointDex, value); }
    }

    public static int pointInt
    {
        get { return PrefsUtil.GetInt(PrefsKey.pointInt, 0); }
        set { PrefsUtil.SetInt(PrefsKey.pointInt, value); }
    }

    public static int pointHp
    {
        get { return PrefsUtil.GetInt(PrefsKey.pointHp, 0); }
        set { PrefsUtil.SetInt(PrefsKey.pointHp, value); }
    }

    public static int pointMp
    {
        get { return PrefsUtil.GetInt(PrefsKey.pointMp, 0); }
        set { PrefsUtil.SetInt(PrefsKey.pointMp, value); }
    }

    public static int pointDef
    {
        get { return PrefsUtil.GetInt(PrefsKey.pointDef, 0); }
        set { PrefsUtil.SetInt(PrefsKey.pointDef, value); }
    }
    
    /// <summary>
    /// Only Str, Dex, Int, Hp and Def have cases here. Any other stat returns 1 from this method
    /// and is ignored by setStat.
    /// </summary>
    public static int getStat(eCharStat stat)
    {
        switch (stat)
        {
            case eCharStat.Str: return pointStr;
            case eCharStat.Dex: return pointDex;
            case eCharStat.Int: return pointInt;
            case eCharStat.Hp:  return pointHp;
            case eCharStat.Def: return pointDef;
        }

        return 1;
    }

    public static void setStat(eCharStat stat, int point)
    {
        switch (stat)
        {
            case eCharStat.Str: pointStr = point; break;
            case eCharStat.Dex: pointDex = point; break;
            case eCharStat.Int: pointInt = point; break;
            case eCharStat.Hp : pointHp  = point; break;
            case eCharStat.Def: pointDef = point; break;
        }
    }

    /// <summary>
    /// Picks the default locale from the device language: Korean gives "ko-KR", Japanese gives
    /// "ja-JP", and every other language gives "en".
    /// </summary>
    private static string language()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                return "ko-KR";

            case SystemLanguage.Japanese:
                return "ja-JP";
        }

        return "en";
    }

    public static string optionLanguage
    {
        // The device language is only the fallback. Once a value is stored it wins, even if the
        // device language changes later.
        get { return PrefsUtil.GetString(PrefsKey.optionLanguage, language()); }
        set { PrefsUtil.SetString(PrefsKey.optionLanguage, value); }
    }

    public static int optionBgm
    {
        get { return PrefsUtil.GetInt(PrefsKey.optionBgm, 1); }
        set { PrefsUtil.SetInt(PrefsKey.optionBgm, value); }
    }

    public static int optionSfx
    {
        // Option flags read 1 when nothing is stored; FxManager mutes effect audio only when
        // optionSfx is 0.
        get { return PrefsUtil.GetInt(PrefsKey.optionSfx, 1); }
        set { PrefsUtil.SetInt(PrefsKey.optionSfx, value); }
    }

    public static int optionVibrate
    {
        get { return PrefsUtil.GetInt(PrefsKey.optionVibrate, 1); }
        set { PrefsUtil.SetInt(PrefsKey.optionVibrate, value); }
    }

    public static int optionWeather
    {
        get { return PrefsUtil.GetInt(PrefsKey.optionWeather, 1); }
        set { PrefsUtil.SetInt(PrefsKey.optionWeather, value); }
    }

    public static int optionShake
    {
        get { return PrefsUtil.GetInt(PrefsKey.optionShake, 1); }
        set { PrefsUtil.SetInt(PrefsKey.optionShake, value); }
    }

    public static int equipSkill01
    {
        // Skill slots read -1 when nothing has been stored.
        get { return PrefsUtil.GetInt(PrefsKey.equipSkill01, -1); }
        set { PrefsUtil.SetInt(PrefsKey.equipSkill01, value); }
    }

    public static int equipSkill02
    {
        get { return PrefsUtil.GetInt(PrefsKey.equipSkill02, -1); }
        set { PrefsUtil.SetInt(PrefsKey.equipSkill02, value); }
    }
    
    /// <summary>
    /// In-memory only. The treasure fields are set and reset by applyAttribute and clearAttribute
    /// rather than read from preferences.
    /// </summary>
    public static int boostStr;
    public static int boostDef;
    public static int boostDex;
    public static int boostInt;

    public static int treasureAttack;
    public static int treasureCritical;
    public static int treasureDefense;
    public static int treasureGoldRate;
    public static int treasureHealth;
    public static bool treasureHpFull;
    public static int treasureKnockBack;
    public static int treasureMagic;
    public static int treasureMpRecovery;
    public static int treasureHpRecovery;

    /// <summary>
    /// Resets every treasure bonus at once, and sets HpFull back to false.
    /// </summary>
    public static void clearAttribute()
    {
        treasureAttack      = 0;
        treasureCritical    = 0;
        treasureDefense     = 0;
        treasureGoldRate    = 0;
        treasureHealth      = 0;
        treasureHpFull      = false;
        treasureKnockBack   = 0;
        treasureMagic       = 0;
        treasureMpRecovery  = 0;
        treasureHpRecovery  = 0;
    }

    public static void clearAttribute(int itemID)
    {
        // An ID with no table entry returns null data and leaves all fields unchanged.
        TreasureData data = MonoSingleton<TableManager>.instance.getTreasureData(itemID);
        if (data == null)    
            return;

        // Only the one field for this treasure's type is cleared. Because treasures of the same
        // type share that field, clearing one of two equipped same-type treasures also removes the
        // other's bonus.
        switch (data.type)
        {
            case eTreasureType.Attack:     treasureAttack = 0;      break;
            case eTreasureType.Critical:   treasureCritical = 0;    break;
            case eTreasureType.Defense:    treasureDefense = 0;     break;
            case eTreasureType.GoldRate:   treasureGoldRate = 0;    break;
            case eTreasureType.Health:     treasureHealth = 0;      break;
            case eTreasureType.HpFull:     treasureHpFull = false;  break;
            case eTreasureType.KnockBack:  treasureKnockBack = 0;   break;
            case eTreasureType.Magic:      treasureMagic = 0;       break;
            case eTreasureType.MpRecovery: treasureMpRecovery = 0 ; break;
            case eTreasureType.HpRecovery: treasureHpRecovery = 0 ; break;
        }
    }

    public static void applyAttribute(int itemID)
    {
        TreasureData data = MonoSingleton<TableManager>.instance.getTreasureData(itemID);
        if (data == null)    
            return;

        // Assigns rather than adds. An Attack treasure with rate 10 sets treasureAttack to 10, and
        // applying a second Attack treasure with rate 5 replaces it with 5. HpFull ignores rate
        // and just becomes true.
        switch (data.type)
        {
            case eTreasureType.Attack:     treasureAttack = data.rate;     break;
            case eTreasureType.Critical:   treasureCritical = data.rate;   break;
            case eTreasureType.Defense:    treasureDefense = data.rate;    break;
            case eTreasureType.GoldRate:   treasureGoldRate = data.rate;   break;
            case eTreasureType.Health:     treasureHealth = data.rate;     break;
            case eTreasureType.HpFull:     treasureHpFull = true;          break;
            case eTreasureType.KnockBack:  treasureKnockBack = data.rate;  break;
            case eTreasureType.Magic:      treasureMagic = data.rate;      break;
            case eTreasureType.MpRecovery: treasureMpRecovery = data.rate; break;
            case eTreasureType.HpRecovery: treasureHpRecovery = data.rate; break;
        }
    }

    public static void setTreasureItem(int itemID)
    {
        // PrefsKey.treasureItem is used as a format string filled with the item ID, so each item
        // gets its own preference key.
        string key = string.Format(PrefsKey.treasureItem, itemID);
        // Ownership is written as 1; this class never writes any other value under this key.
        PrefsUtil.SetInt(key, 1);
    }

    public static int getTreasureItem(int itemID)
    {
        string key = string.Format(PrefsKey.treasureItem, itemID);
        // Returns -1 for an item never stored and 1 once setTreasureItem has run for it.
        return PrefsUtil.GetInt(key, -1);
    }

    public static int equipTreasure01
    {
        // Treasure slots read -1 when nothing has been stored.
        get { return PrefsUtil.GetInt(PrefsKey.equipTreasure01, -1); }
        set { PrefsUtil.SetInt(PrefsKey.equipTreasure01, value); }
    }

    public static int equipTreasure02
    {
        get { return PrefsUtil.GetInt(PrefsKey.equipTreasure02, -1); }
        set { PrefsUtil.SetInt(PrefsKey.equipTreasure02, value); }
    }

    public static int equipTreasure03
    {
        get { return PrefsUtil.GetInt(PrefsKey.equipTreasure03, -1); }
        set { PrefsUtil.SetInt(PrefsKey.equipTreasure03, value); }
    }

    public static int getTutorial(eTutorialID id)
    {
        // The key embeds the enum member's name, so renaming a member of eTutorialID moves it to a
        // new key and its stored progress reads 0 again.
        string key = string.Format(PrefsKey.tutorial, id.ToString());
        return PrefsUtil.GetInt(key, 0);
    }

    public static void setTutorial(eTutorialID id, int value)
    {
        string key = string.Format(PrefsKey.tutorial, id.ToString());
        PrefsUtil.SetInt(key, value);
    }
}
