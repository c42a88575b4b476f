/*
 * Central list of the string keys for values kept through PrefsUtil. Using a field here instead of
 * a literal keeps every reader and writer on one spelling. Each value equals its field name,
 * except tutorial and treasureItem, which are format templates.
 */
using UnityEngine;

/// <summary>
/// The fields are static readonly rather than const, so other assemblies read the value at run time
/// instead of compiling it in.
/// </summary>
public class PrefsKey
{
	/// <summary>
	/// Changing a value here loses data already saved under the old string, since stored entries
	/// are looked up by exact key.
	/// </summary>
	public static readonly string maxHp = "maxHp";
	public static readonly string curHp = "curHp";
	public static readonly string maxMp = "maxMp";
	public static readonly string curMp = "curMp";
	public static readonly string maxDef = "maxDef";
	public static readonly string curDef = "curDef";
	public static readonly string power = "power";

	/// <summary>
	/// Used with string.Format and a number: string.Format(PrefsKey.tutorial, 3) gives
	/// "tutorial_3", one key per index.
	/// </summary>
	public static readonly string tutorial = "tutorial_{0}";

	public static readonly string stageLevel = "stageLevel";
	public static readonly string monsterLevel = "monsterLevel";

	public static readonly string removeAds = "removeAds";
	/// <summary>
	/// Holds achievement ids joined by commas, written by GPGSManager.savePrefs and read back by
	/// its loadPrefs.
	/// </summary>
	public static readonly string unlockAchievement = "unlockAchievement";
	public static readonly string playerDead = "playerDead";
	public static readonly string monsterDead = "monsterDead";

	public static readonly string bossDead = "bossDead";//BOSS
	public static readonly string skillUse = "skillUse";
	public static readonly string goldBoxOpen = "goldBoxOpen";
	public static readonly string objectOpen = "objectOpen";
	public static readonly string infiniteStage = "infiniteStage";

	/// <summary>
	/// Each item has a total key here and a plain key below; they are separate entries, so writing
	/// one leaves the other unchanged.
	/// </summary>
	public static readonly string totalMoney = "totalMoney";
	public static readonly string totalItemKey = "totalItemKey";
	public static readonly string totalItemHp = "totalItemHp";
	public static readonly string totalItemDia = "totalItemDia";
	public static readonly string totalItemMp = "totalItemMp";

	public static readonly string money = "money";
	public static readonly string itemKey = "itemKey";
	public static readonly string itemDia = "itemDia";
	public static readonly string itemHp = "itemHp";
	public static readonly string itemMp = "itemMp";

	public static readonly string optionLanguage = "optionLanguage";
	public static readonly string optionBgm = "optionBgm";
	public static readonly string optionSfx = "optionSfx";
	public static readonly string optionVibrate = "optionVibrate";
	public static readonly string optionWeather = "optionWeather";
	public static readonly string optionShake = "optionShake";
	public static readonly string upgradeHelmet = "upgradeHelmet";
	public static readonly string upgradeArmor = "upgradeArmor";
	public static readonly string upgradeNecklace = "upgradeNecklace";
	public static readonly string upgradeShield = "upgradeShield";
	public static readonly string upgradeSword = "upgradeSword";
	public static readonly string upgradePants = "upgradePants";
	public static readonly string upgradeShoes = "upgradeShoes";
	public static readonly string pointStr = "pointStr";
	public static readonly string pointDex = "pointDex";
	public static readonly string pointInt = "pointInt";
	public static readonly string pointHp = "pointHp";
	public static readonly string pointDef = "pointDef";
	public static readonly string pointMp = "pointMp";
	public static readonly string curGameScore = "curGameScore";
	public static readonly string endingGame = "endingGame";
	public static readonly string continueGame = "continueGame";
	public static readonly string selectCharacter = "selectCharacter";
	public static readonly string finalStory = "finalStory";
	public static readonly string finalEndingGame = "finalEndingGame";
	public static readonly string equipSkill01 = "equipSkill01";
	public static readonly string equipSkill02 = "equipSkill02";
	/// <summary>
	/// Like tutorial, this is a template: string.Format(PrefsKey.treasureItem, 2) gives
	/// "treasureItem_2", and the key used unformatted keeps the literal "{0}".
	/// </summary>
	public static readonly string treasureItem = "treasureItem_{0}";
	public static readonly string equipTreasure01 = "equipTreasure01";
	public static readonly string equipTreasure02 = "equipTreasure02";
	public static readonly string equipTreasure03 = "equipTreasure03";
}
