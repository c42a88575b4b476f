using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The play: the run, touching, skills, fireball, potions, tutorials, and the rules under them.</summary>
public class RunTests : Play
{
    /// <summary>The active objects of that name with that component, leftmost first.</summary>
    static List<T> All<T>(string name) where T : Component =>
        Engine.Objects().Where(g => g.name == name).Select(g => g.GetComponent<T>()).Where(c => c != null).OrderBy(c => c.transform.position.x).ToList();

    static EnemyBehaviour Monster => All<EnemyBehaviour>("Monster").FirstOrDefault();
    static bool Ready(int slot) => GameObject.Find("Skill" + slot).GetComponent<Button>().enabled;
    static bool Shown(string name) => GameObject.Find(name) != null;
    static int Coins => Engine.Objects().Count(g => g.name == "Money(Clone)");

    [Fact]
    public void MonstersWalkInAndTheHerosBlowsKillThemForScoreAndCoins()
    {
        StartRun();
        Assert.Contains("TotalScore: 0", Screen());
        Assert.Null(GameObject.Find("FireBallButton"));
        Assert.True(Until(() => Monster != null, 15));
        Transform monster = Monster.transform;
        Assert.True(monster.position.x > 6);
        Do("wait 2");
        Assert.InRange(monster.position.x, 3, 6);
        // a blow from the first monster (str 12) on the Knight (def 12) still costs 1 HP
        Assert.True(Until(() => GameData.curHp < 250, 15, "0.0167"));
        Assert.Equal(249, GameData.curHp);
        Assert.True(Until(() => GameData.monsterDead == 1, 20));
        string seen = Do("wait 1.5", "screen");
        Assert.Contains("TotalScore: 10", seen);
        Assert.Contains("ItemMoneyCount: 10", seen);
        Assert.Equal(10, GameData.money);
    }

    [Fact]
    public void TouchingAPotBreaksItForCoinsByDigitAndTheGoldBoxOpensOnlyWithAKey()
    {
        // 2000 gathered, 1500 spent; the Lucky Coin (+30% gold) owned and equipped
        GameData.money = 500;
        GameData.totalMoney = 2000;
        GameData.setTreasureItem(8);
        GameData.equipTreasure01 = 8;
        GameData.monsterLevel = 2; // past the first level's review question
        UnityEngine.Random.InitState(6); // a seed that brings the gold box on its first chance
        StartRun();
        Assert.True(Until(() => All<ObjectBehaviour>("DarkPot").Concat(All<ObjectBehaviour>("GrayPot")).Any(), 20));
        ObjectBehaviour pot = All<ObjectBehaviour>("DarkPot").Concat(All<ObjectBehaviour>("GrayPot")).First();
        bool dark = pot.name == "DarkPot";
        int coins = Coins, score = GameData.curGameScore;
        Do("touch " + pot.name);
        Assert.Equal(eCharState.Dead, pot.state);
        Assert.Equal(score + (dark ? 8 : 5), GameData.curGameScore);
        Assert.Equal(coins + (dark ? 3 + 9 : 2 + 6), Coins); // 39 = 3 tens and 9 ones, 26 = 2 tens and 6 ones
        Do("touch " + pot.name);
        Assert.Equal(score + (dark ? 8 : 5), GameData.curGameScore);
        Do("wait 1.5");
        Assert.Equal(500 + (dark ? 39 : 26), GameData.money);
        Assert.Equal(2000 + (dark ? 39 : 26), GameData.totalMoney);

        Assert.True(Until(() => All<GoldBoxBehaviour>("GoldBox").Any(), 60));
        GoldBoxBehaviour box = All<GoldBoxBehaviour>("GoldBox")[0];
        Assert.Contains("NotifyText: You need a key", Do("touch GoldBox", "screen"));
        Assert.Equal(eCharState.Move, box.state);
        Assert.Equal(0, GameData.totalItemKey);
        // the broken pot counts as opened once it has scrolled off
        Assert.True(Until(() => !pot.gameObject.activeSelf, 60));
        Assert.Equal(1, GameData.objectOpen);

        Host.Start();
        GameData.totalItemKey = 1;
        GameData.monsterLevel = 2;
        UnityEngine.Random.InitState(2);
        StartRun();
        Assert.True(Until(() => All<GoldBoxBehaviour>("GoldBox").Any(), 60));
        box = All<GoldBoxBehaviour>("GoldBox")[0];
        coins = Coins;
        Do("touch GoldBox");
        Assert.Equal(eCharState.Dead, box.state);
        Assert.Equal(0, GameData.totalItemKey);
        Assert.Equal(1, GameData.goldBoxOpen);
        Assert.Equal(coins + 6 + 5, Coins); // 650 = 6 hundreds and 5 tens
    }

    [Fact]
    public void TouchingAKnockedUpMonsterHurtsItAndTheAngelAndASpiderGiveTheirDrops()
    {
        GameData.monsterLevel = 2;
        UnityEngine.Random.InitState(20); // a seed that brings the angel and a spider within 36 s
        StartRun();
        // hits on a monster knocked up in the air deal a fifth of a blow (20 or 21 less def 2 or 3; a critical 1.5 times)
        Assert.True(Until(() => Monster != null && Monster.state == eCharState.Chance && Monster.transform.position.y > 0.85f, 60, "0.0167"));
        EnemyBehaviour up = Monster;
        int hp = up.hp;
        Do("touch Monster", "wait 0.1");
        Assert.InRange(hp - up.hp, 3, 6);

        // each touch of the flying angel rolls each drop at its rate, and what drops reaches the counters
        Assert.True(Until(() => GameObject.Find("Angle")?.transform.position.x < 8, 60));
        AngleBehaviour angel = GameObject.Find("Angle").GetComponent<AngleBehaviour>();
        int[] before = { GameData.itemDia, GameData.totalItemKey, GameData.totalItemHp, GameData.totalItemMp };
        for (int i = 0; i < 40; i++) Do("touch Angle");
        Do("wait 1.5");
        int[] got = { GameData.itemDia - before[0], GameData.totalItemKey - before[1], GameData.totalItemHp - before[2], GameData.totalItemMp - before[3] };
        float[] rates = { angel.diaRate, angel.keyRate, angel.hpRate, angel.mpRate };
        for (int i = 0; i < 4; i++) Assert.InRange(got[i], 40 * rates[i] / 101 - 10, 40 * rates[i] / 101 + 10);
        string seen = Screen();
        Assert.Contains("ItemDiaCount: " + GameData.itemDia, seen);
        Assert.Contains("ItemKeyCount: " + GameData.totalItemKey, seen);
        Assert.Contains("ItemHpCount: " + GameData.totalItemHp, seen);
        Assert.Contains("ItemMpCount: " + GameData.totalItemMp, seen);

        // a spider let down gives 2 points and a coin of 10 for each touch
        Func<GameObject> spider = () => Engine.Objects().FirstOrDefault(g => g.name.StartsWith("Spider") && g.transform.position.y < 3);
        Assert.True(Until(() => spider() != null, 90));
        int score = GameData.curGameScore, coins = Coins;
        Do("touch " + spider().name);
        Assert.Equal(score + 2, GameData.curGameScore);
        Assert.Equal(coins + 1, Coins);
    }

    [Fact]
    public void ABoostShowsItsIconRaisesItsStatAndExpiresAndSkillsWaitForCooldownAndMana()
    {
        StartRun(); // the Knight's Power Up and Guard Up: 10 MP, 20 s cooldown, 10 s
        Do("click InGamePanel onSkill01Click");
        Assert.Equal(0, GameData.skillUse);
        Assert.True(Until(() => Ready(1), 20));
        string seen = Do("click InGamePanel onSkill01Click", "screen");
        Assert.Equal(30, GameData.boostStr);
        Assert.Contains("MpBarText: 30", seen);
        Assert.True(Shown("Buff1") && GameObject.Find("Buff1").transform.Find("Icon").gameObject.activeSelf);
        Do("click InGamePanel onSkill01Click");
        Assert.Equal(1, GameData.skillUse);
        Do("wait 10.1");
        Assert.Equal(0, GameData.boostStr);
        Assert.False(GameObject.Find("Buff1").transform.Find("Icon").gameObject.activeSelf);

        GameData.curMp = 9; // mana spent down to below the cost
        Assert.Contains("NotifyText: Not enough MP", Do("click InGamePanel onSkill02Click", "screen"));
        Assert.Equal(0, GameData.boostDef);
        GameData.curMp = 10;
        Do("click InGamePanel onSkill02Click");
        Assert.Equal(50, GameData.boostDef);
        Assert.Equal(0, GameData.curMp);
        Assert.Equal(2, GameData.skillUse);

        // two boosts at once each end on their own
        GameData.curMp = 10;
        Assert.True(Until(() => Ready(1), 20));
        Do("click InGamePanel onSkill01Click", "wait 10.1");
        Assert.Equal(0, GameData.boostDef);
        Assert.Equal(0, GameData.boostStr);
    }

    [Fact]
    public void ThunderHitsTheFrontMonsterIceFreezesAllAndWithNoTargetNeitherCasts()
    {
        GameData.equipSkill01 = 6; // Thunder: 20 MP, 15 s cooldown
        GameData.equipSkill02 = 7; // Ice Freeze: 20 MP, 25 s cooldown, 5 s
        StartRun();
        Assert.True(Until(() => Ready(1) && Monster != null, 20));
        EnemyBehaviour front = Monster;
        int hp = front.hp;
        string seen = Do("click InGamePanel onSkill01Click", "screen");
        Assert.True(front.hp < hp);
        Assert.Contains("MonsterHp: " + front.hp, seen);
        Assert.Contains("MpBarText: 20", seen);

        Assert.True(Until(() => Ready(2) && Monster != null, 15));
        int mp = GameData.curMp;
        Do("click InGamePanel onSkill02Click");
        List<EnemyBehaviour> frozen = All<EnemyBehaviour>("Monster");
        float[] at = frozen.Select(m => m.transform.position.x).ToArray();
        Assert.All(frozen, m => Assert.True(m.state == eCharState.IceFreeze && m._iceFreeze.activeSelf));
        Assert.Equal(mp - 20, GameData.curMp);
        Do("wait 4.5");
        Assert.Equal(at, frozen.Select(m => m.transform.position.x).ToArray());
        Do("wait 0.6");
        Assert.All(frozen, m => Assert.True(m.state == eCharState.Move && !m._iceFreeze.activeSelf));

        // a Thunder knock-up is a short hop: the monster comes back down within reach and walks on
        Host.Start();
        StartRun();
        GameData.treasureKnockBack = 300; // every roll knocks up
        Assert.True(Until(() => Ready(1) && Monster != null, 20));
        front = Monster;
        Do("click InGamePanel onSkill01Click");
        Assert.Equal(eCharState.Chance, front.state);
        Assert.True(Until(() => front.state == eCharState.Move, 3));
        Assert.InRange(front.transform.position.y, -1, 1);
        // a monster frozen while knocked up stays frozen until the ice ends
        Assert.True(Until(() => Ready(1) && Ready(2) && Monster != null, 30));
        front = Monster;
        Do("click InGamePanel onSkill01Click", "click InGamePanel onSkill02Click");
        Assert.Equal(eCharState.IceFreeze, front.state);
        Do("wait 2");
        Assert.Equal(eCharState.IceFreeze, front.state);

        // a Wizard whose fireballs fell each monster at once, between two monsters
        Host.Start();
        GameData.pointInt = 10;
        StartRun("Wizard");
        int used = GameData.skillUse;
        Assert.True(Until(() => Ready(1) && GameData.monsterDead > 0 && Monster == null, 40));
        mp = GameData.curMp;
        Assert.Contains("NotifyText: No target", Do("click InGamePanel onSkill01Click", "screen"));
        Assert.Equal(mp, GameData.curMp);
        Assert.Equal(used, GameData.skillUse);
    }

    [Fact]
    public void TheWizardFiresFireballsThatHitMonstersAndATapFiresOneForTwoMp()
    {
        StartRun("Wizard");
        Assert.NotNull(GameObject.Find("FireBallButton"));
        Assert.True(Until(() => Shown("FireBall(Clone)"), 2));
        Assert.True(Until(() => Monster != null, 15));
        EnemyBehaviour monster = Monster;
        Assert.True(Until(() => monster.hp < 40, 10));
        Assert.InRange(40 - monster.hp, 27, 28); // the Wizard's magic (Int 25 + necklace 2..4) on a monster
        int balls = Engine.Objects().Count(g => g.name == "FireBall(Clone)");
        Do("click InGamePanel onSkillFireBall", "click InGamePanel onSkillFireBall");
        Assert.Equal(78, GameData.curMp);
        Assert.Equal(balls + 1, Engine.Objects().Count(g => g.name == "FireBall(Clone)"));
        Do("wait 0.5");
        GameData.curMp = 1;
        Assert.Contains("NotifyText: Not enough MP", Do("click InGamePanel onSkillFireBall", "screen"));

        // the Wizard's Magic Up costs its 15 MP once, and ends
        Assert.True(Until(() => Ready(1), 20));
        GameData.curMp = 40;
        Do("click InGamePanel onSkill01Click");
        Assert.Equal(25, GameData.curMp);
        Assert.Equal(50, GameData.boostInt);
        Do("wait 10.1");
        Assert.Equal(0, GameData.boostInt);
    }

    [Fact]
    public void PotionsHealHalfTheMaximumUpToItAndRefuseWhenFullOrNoneLeft()
    {
        GameData.totalItemHp = 2;
        GameData.totalItemMp = 2;
        StartRun();
        Assert.Contains("NotifyText: HP is full", Do("click InGamePanel onItemHpClick", "screen"));
        Assert.Contains("NotifyText: MP is full", Do("click InGamePanel onItemMpClick", "screen"));
        Assert.Equal(2, GameData.totalItemHp);
        GameData.curHp = 50; // wounded
        GameData.curMp = 5;
        string seen = Do("click InGamePanel onItemHpClick", "click InGamePanel onItemMpClick", "screen");
        Assert.Equal(175, GameData.curHp);
        Assert.Equal(25, GameData.curMp);
        Assert.Contains("ItemHpCount: 1", seen);
        Assert.Contains("ItemMpCount: 1", seen);
        GameData.curHp = 240;
        GameData.curMp = 35;
        Do("click InGamePanel onItemHpClick", "click InGamePanel onItemMpClick");
        Assert.Equal(250, GameData.curHp);
        Assert.Equal(40, GameData.curMp);
        GameData.curHp = 100;
        GameData.curMp = 5;
        Assert.Contains("NotifyText: No HP potions", Do("click InGamePanel onItemHpClick", "screen"));
        Assert.Contains("NotifyText: No MP potions", Do("click InGamePanel onItemMpClick", "screen"));
        Assert.Equal(100, GameData.curHp);
        Assert.Equal(0, GameData.totalItemHp);
    }

    [Fact]
    public void ATutorialPausesTheGameUntilTappedThroughAndShowsOnce()
    {
        StartRun(tutorials: true);
        Assert.Contains("TutorialGuide1: Guide 1/3", Screen());
        Assert.True(GameData.pause);
        Do("wait 12");
        Assert.Null(Monster);
        Assert.Contains("TutorialGuide2: Guide 2/3", Do("tap", "screen"));
        Assert.Contains("TutorialGuide3: Guide 3/3", Do("tap", "screen"));
        Assert.DoesNotContain("TutorialGuide", Do("tap", "screen"));
        Assert.False(GameData.pause);
        Assert.Equal(1, GameData.getTutorial(eTutorialID.Guide));
        Assert.True(Until(() => Monster != null, 11));

        Host.Start();
        StartRun(tutorials: true);
        Assert.DoesNotContain("TutorialGuide", Screen());
        Assert.False(GameData.pause);
    }

    [Fact]
    public void ABlowTakesStrLessDefACriticalHalfAgainAndTheHeroLosesStrLessHisDef()
    {
        GameData.stageLevel = 4;   // first monster: str 18, def 8
        GameData.pointDex = 15;    // criticals one blow in four
        StartRun();
        var hp = new Dictionary<EnemyBehaviour, int>();
        var blows = new List<int>();
        var hurts = new List<int>();
        int hero = GameData.curHp;
        Until(() =>
        {
            foreach (EnemyBehaviour m in All<EnemyBehaviour>("Monster"))
            {
                if (hp.TryGetValue(m, out int was) && m.hp < was) blows.Add(was - m.hp);
                hp[m] = m.hp;
            }
            if (GameData.curHp < hero) hurts.Add(hero - GameData.curHp);
            hero = GameData.curHp;
            return blows.Contains(14) | blows.Contains(15) && (blows.Contains(21) | blows.Contains(22)) && hurts.Count > 2;
        }, 60, "0.0167");
        // the Knight's str is 22 or 23 (20 + sword 2..4); a critical is 1.5 times, truncated
        Assert.All(blows, b => Assert.Contains(b, new[] { 14, 15, 21, 22 }));
        Assert.Contains(blows, b => b < 20);
        Assert.Contains(blows, b => b > 20);
        // the Knight's def is 12 (6 + armour 6), the monster adds 0 to 4
        Assert.All(hurts, h => Assert.InRange(h, 6, 10));

        // every blow a critical: a knock-up still needs its own roll, and the boss (def 4) loses 1.5 times too
        Host.Start();
        GameData.stageLevel = 1;
        GameData.pointDex = 100;
        StartRun();
        Assert.True(Until(() => Monster != null && Monster.state == eCharState.Damage, 30, "0.0167"));
        Host.Start();
        GameData.monsterLevel = 5;
        StartRun();
        Assert.True(Until(() => All<BossBehaviour>("Monster").Any(), 30));
        BossBehaviour boss = All<BossBehaviour>("Monster")[0];
        int bossHp = boss.hp;
        Assert.True(Until(() => boss.hp < bossHp, 30, "0.0167"));
        Assert.InRange(bossHp - boss.hp, 27, 28);
    }

    [Fact]
    public void ThunderOnABossTakesTheHerosIntLessTheBossDefence()
    {
        GameData.monsterLevel = 5; // the last level: the boss (def 4) comes
        GameData.equipSkill01 = 6;
        GameData.pointInt = 4;
        GameData.setTreasureItem(9); // the Old Tome: magic +20%
        GameData.equipTreasure01 = 9;
        StartRun();
        Func<BossBehaviour> boss = () => All<BossBehaviour>("Monster").FirstOrDefault();
        Assert.True(Until(() => boss() != null && Monster == null || boss() != null && boss().transform.position.x < Monster.transform.position.x - 1, 30));
        Assert.True(Until(() => Ready(1), 5));
        BossBehaviour b = boss();
        Assert.Equal(eCharState.Move, b.state);
        int hp = b.hp;
        Do("click InGamePanel onSkill01Click");
        // the Knight's int is 32 or 33: (Int 5 + 4 points of 5 + necklace 2..4) and 20% more
        Assert.InRange(hp - b.hp, 32 - 4, 33 - 4);
    }

    [Fact]
    public void TheHealthTreasureRaisesTheMaximumHp()
    {
        // the Life Stone (+20% HP) owned and equipped
        GameData.setTreasureItem(2);
        GameData.equipTreasure01 = 2;
        StartRun();
        Assert.Equal(300, GameManager.instance.controller.getTotalHp());
        Assert.Contains("HpBarText: 300", Screen());
    }
}
