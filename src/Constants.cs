using UnityEngine;

/// <summary>
/// Tunable gameplay settings, read through the singleton instance.
/// </summary>
public class Constants : MonoSingleton<Constants>
{
    public bool gotoBossStage = false;
    public bool unbeatable = false;
    public bool spawnAngle = false;
    public bool spawnSpider = false;
    public bool isFreeVersion = false;

    /// <summary>
    /// Passed to GameManager.checkRandom each time the gold box timer runs out.
    /// </summary>
    public int goldboxDropRate = 20;
    public int goldBoxOpenKey = 1;

    public float showSpeechTime = 10.0f;//대화창 보임 딜레이
    public float hideSpeechTime = 2.0f;//대화창 가짐 딜레이

    public int maxStatPoint = 15; //스탯창 최대치

    // 상점에서 구입시 Key로 환산한 값. 1개 획득시 Key 그만큼..획득
    public int itemHpBuyCost = 11;
    public int itemMpBuyCost = 10;
    public int itemKeyBuyCost = 15;
    
    public float gameSpeed = 1.0f;
    public float autoFireBallSpeed = 1.2f;
    public float touchFireBallSpeed = 0.5f;

    public override void Init()
    {
    }
}
