/*
 * Declares the game's enums; several member names double as resource folder names in
 * ResourceUtils, and eMonsterType's numeric values follow a fixed layout.
 */
using UnityEngine;

public enum eAchievementType
{
    BestScore,
    SpiderTab,
    MonsterKill,
    PlayerDead,
    ItemDia,
    itemKey,
    SkillUse,
    GoldBox,
    Object,
}

/// <summary>
/// None is 0, the default for an unset field.
/// </summary>
public enum eCharStat
{
    None,
    Str,
    Dex,
    Int,
    Hp,
    Def,
}

public enum eCharState
{
    Idle,
    Move,
    Attack,
    Damage,
    Dead,
    Chance,
    IceFreeze
}

public enum eCharType
{
    None,
    Knight,
    Wizard,
    Theif,
}

public enum eComfirmType
{
    YES_NO,
    OK,
}

/// <summary>
/// None sits last here with value 18, so an unassigned eFxType defaults to Rain, not None.
/// </summary>
public enum eFxType
{
    Rain,
    Snow,
    Fog,
    Dash,
    Hp,
    Mp,
    Attack1,
    Attack2,
    PickItem1,
    BoostAttack,
    BoostDefense,
    BoostSpeed,
    BoostCritical,
    BoostMagic,
    ThunderMagic,
    BossClear,
    PickItem2,
    AttackBoss,
    None,
}

public enum eGameState
{
    GameIntro,
    GameStart,
    GameNext,
    GamePause,
    GameOver,
    GameEnding,
}

/// <summary>
/// Max is 7, the count of the item kinds before it; used as a folder name it would make
/// ItemImageLoad look in Image/Item/Max.
/// </summary>
public enum eItemType
{
    Sword,
    Shoes,
    Shield,
    Pants,
    Necklace,
    Helmet,
    Armor,
    Max,
}

/// <summary>
/// Each stage takes seven values, six regular monsters then a boss, so stage n slot k is (n-1)*7+k:
/// Stage02_1 is 8 and Stage15_Boss is 105.
/// </summary>
public enum eMonsterType
{
    None,
    Stage01_1,
    Stage01_2,
    Stage01_3,
    Stage01_4,
    Stage01_5,
    Stage01_6,
    Stage01_Boss,
    Stage02_1,
    Stage02_2,
    Stage02_3,
    Stage02_4,
    Stage02_5,
    Stage02_6,
    Stage02_Boss,
    Stage03_1,
    Stage03_2,
    Stage03_3,
    Stage03_4,
    Stage03_5,
    Stage03_6,
    Stage03_Boss,
    Stage04_1,
    Stage04_2,
    Stage04_3,
    Stage04_4,
    Stage04_5,
    Stage04_6,
    Stage04_Boss,
    Stage05_1,
    Stage05_2,
    Stage05_3,
    Stage05_4,
    Stage05_5,
    Stage05_6,
    Stage05_Boss,
    Stage06_1,
    Stage06_2,
    Stage06_3,
    Stage06_4,
    Stage06_5,
    Stage06_6,
    Stage06_Boss,
    Stage07_1,
    Stage07_2,
    Stage07_3,
    Stage07_4,
    Stage07_5,
    Stage07_6,
    Stage07_Boss,
    Stage08_1,
    Stage08_2,
    Stage08_3,
    Stage08_4,
    Stage08_5,
    Stage08_6,
    Stage08_Boss,
    Stage09_1,
    Stage09_2,
    Stage09_3,
    Stage09_4,
    Stage09_5,
    Stage09_6,
    Stage09_Boss,
    Stage10_1,
    Stage10_2,
    Stage10_3,
    Stage10_4,
    Stage10_5,
    Stage10_6,
    Stage10_Boss,
    Stage11_1,
    Stage11_2,
    Stage11_3,
    Stage11_4,
    Stage11_5,
    Stage11_6,
    Stage11_Boss,
    Stage12_1,
    Stage12_2,
    Stage12_3,
    Stage12_4,
    Stage12_5,
    Stage12_6,
    Stage12_Boss,
    Stage13_1,
    Stage13_2,
    Stage13_3,
    Stage13_4,
    Stage13_5,
    Stage13_6,
    Stage13_Boss,
    Stage14_1,
    Stage14_2,
    Stage14_3,
    Stage14_4,
    Stage14_5,
    Stage14_6,
    Stage14_Boss,
    Stage15_1,
    Stage15_2,
    Stage15_3,
    Stage15_4,
    Stage15_5,
    Stage15_6,
    Stage15_Boss,

    /// <summary>
    /// The infinite set continues right after Stage15_Boss, from 106 up to Infinite01_Boss at 112.
    /// </summary>
    Infinite01_1,
    Infinite01_2,
    Infinite01_3,
    Infinite01_4,
    Infinite01_5,
    Infinite01_6,
    Infinite01_Boss,
}

public enum eNotifyType
{
    Full_Hp,
    Full_Mp,
    Lack_Mp,
    Lack_ItemHp,
    Lack_ItemMp,
    Lack_ItemKey,
    None_Target,
}

/// <summary>
/// Names after None are folder names for ObjectImageLoad, for example Image/Object/GoldBox.
/// </summary>
public enum eObjectType
{
    None,
    GrayPot,
    DarkPot,
    GreenPot,
    GoldBox,
}

/// <summary>
/// These share names with eFxType entries but not values: BoostAttack is 0 here and 9 there, so map
/// between them by name rather than by casting.
/// </summary>
public enum eSkillType
{
    BoostAttack,
    BoostDefense,
    BoostSpeed,
    BoostCritical,
    BoostMagic,
    ThunderMagic,
    IceFreeze,
}

public enum eTreasureType
{
    Critical,
    Health,
    Attack,
    MpRecovery,
    HpRecovery,
    KnockBack,
    Defense,
    GoldRate,
    Magic,
    HpFull,
}

public enum eTutorialID
{
    Guide,
    Object,
    GoldBox,
    HpSpider,
    MpSpider,
    Touch,
}
