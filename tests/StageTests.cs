/*
 * Drives the game through the inherited Do command strings ("wait", "click", "tap", "screen") and
 * asserts on the text they return, on the screen dump and on GameData. Each test sets GameData
 * fields first, then StartRun, then waits for a scene or popup name to appear. Host.Start begins a
 * second scenario inside the same test, and the GameData values written after it shape that
 * scenario. The GameOver helper and Strong set up the two outcomes most tests need: a hero who
 * falls on the last level, or one who beats the boss.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>The stage's end and the popups around the play: boss, endings, game over, pause, shops; costs and stage rules.</summary>
public class StageTests : Play
{
    /// <summary>Waits a second at a time (at most max) until the output shows text.</summary>
    void Until(string text, int max)
    {
        // Output is gathered over every wait, so text printed by an earlier second still counts
        // even if later output no longer shows it.
        var seen = new StringBuilder();
        for (int i = 0; i < max && !seen.ToString().Contains(text); i++) seen.Append(Do("wait 1"));
        // Fails with the whole gathered output when max seconds pass without the text.
        Assert.Contains(text, seen.ToString());
    }

    /// <summary>
    /// Stat points given to the hero in tests that must beat the boss and reach a later scene. The
    /// GameOver helper leaves them out.
    /// </summary>
    static void Strong() { GameData.pointStr = 30; GameData.pointHp = 50; GameData.pointDef = 5; }

    /// <summary>
    /// Runs stage 4 at monster level 5 without Strong, then waits up to 60 s for the hero to fall
    /// and the game-over popup to open.
    /// </summary>
    void GameOver()
    {
        GameData.stageLevel = 4;
        GameData.monsterLevel = 5;
        StartRun();
        Until("popup GameOverPopup", 60);
    }

    static PlayerController Hero => GameManager.instance.controller;

    [Fact]
    public void BossAfterTheLastLevelGivesItsTreasureAndTheNextStageAndTheFinalStageLeadsToFinalEnding()
    {
        GameData.stageLevel = 1;
        GameData.monsterLevel = 5;
        Strong();
        StartRun();
        // Set after StartRun, so the boost applies to the boss drop in this run.
        GameData.treasureGoldRate = 99900; // the boss's 300 gold a thousandfold: six digits of coins
        // -1 means treasure 3 is not yet owned, so the later 1 can only come from the boss.
        Assert.Equal(-1, GameData.getTreasureItem(3));
        // Polls one second at a time for up to 20 s, so the banner shows within the last level.
        for (int i = 0; i < 20 && GameObject.Find("BossBanner") == null; i++) Do("wait 1");
        Assert.Contains("BossBannerText: BOSS", Screen());
        // This overload takes a condition. Its result is not checked here; the boss-state
        // assertion below fails instead when it times out.
        Until(() => Object.FindObjectOfType<BossBehaviour>() != null, 5);
        BossBehaviour boss = Object.FindObjectOfType<BossBehaviour>();
        Until(() => GameData.bossDead != 0, 10);
        Do("wait 1");
        Assert.Equal(eCharState.Dead, boss.state);
        // The next stage loads as a fresh InGame scene.
        Until("scene InGame", 20);
        Assert.Contains("DUNGEON 2", Screen());
        Assert.Equal(2, GameData.stageLevel);
        // The monster level restarts at 0 on the new stage.
        Assert.Equal(0, GameData.monsterLevel);
        Assert.Equal(1, GameData.getTreasureItem(3));
        Assert.Equal(1, GameData.bossDead);

        Host.Start();
        GameData.stageLevel = 4;
        GameData.monsterLevel = 5;
        StartRun();
        // Stage 4 is the last one: beating its boss leads to FinalEnding, not the next dungeon.
        Until("scene FinalEnding", 30);
        Assert.Equal(1, GameData.getTreasureItem(8));
        // The final ending resets the stage and clears continueGame, so Continue has no run to
        // resume.
        Assert.Equal(0, GameData.stageLevel);
        Assert.Equal(0, GameData.continueGame);
        Assert.Equal(1, GameData.finalEndingGame);
    }

    [Fact]
    public void EndingShowsTheResultsThenTheMenuAndContinuePlaysTheFinalStoryOnce()
    {
        GameData.stageLevel = 2;
        GameData.monsterLevel = 5;
        Strong();
        StartRun();
        Until("scene Ending", 30);
        // Thirteen seconds lets the story text play before the results are read.
        string seen = Do("wait 13", "screen");
        Assert.Contains("Story: The hero won the day.", seen);
        Assert.Contains("ResultText: Score: " + GameData.curGameScore + " /  / Deaths: 0 / Monsters defeated: " + GameData.monsterDead + " / Bosses defeated: 1", seen);
        // a touch held down shows the results once and stays there
        Input.SetTouch(Vector2.zero);
        seen = Do("wait 0.0167");
        for (int i = 0; i < 30; i++) { Input.SetTouch(Vector2.zero, TouchPhase.Stationary); seen += Do("wait 0.0167"); }
        seen += Do("wait 2", "screen");
        Assert.DoesNotContain("Story:", seen);
        Assert.DoesNotContain("scene Menu", seen);
        Assert.Contains("scene Menu", Do("tap", "wait 2"));
        // Winning stage 2 leaves stageLevel at 3 for Continue.
        Assert.Equal(3, GameData.stageLevel);

        Do("wait 2");
        Assert.NotNull(GameObject.Find("_continueBtn"));
        // The first Continue after that ending plays FinalStory before the stage.
        Assert.Contains("scene FinalStory", Do("click MenuPanel onContinueClick", "wait 2"));
        Until("scene InGame", 40);
        Assert.Contains("DUNGEON 3", Screen());

        Host.Start();
        // After a restart the same Continue goes straight to InGame, so the final story plays only
        // once.
        seen = Do("wait 4", "click MenuPanel onContinueClick", "wait 2");
        Assert.Contains("scene InGame", seen);
        Assert.DoesNotContain("FinalStory", seen);
    }

    [Fact]
    public void GameOverRestartRefillsTheItemsBonusGivesGemsTwiceThenTheLimitAndEndReturnsToTheMenu()
    {
        GameData.itemDia = 10;
        GameOver();
        // Game over leaves the monster level at 3, below the 5 it was started at.
        Assert.Equal(3, GameData.monsterLevel);
        Assert.Contains("Message: You got 3 gems!", Do("click GameOverPopup onBonusClick", "screen"));
        // Two bonuses at 3 gems each: 10 + 3 + 3 = 16. The third request is refused and changes
        // nothing.
        Do("click ComfirmPopup onOkClick", "click GameOverPopup onBonusClick", "click ComfirmPopup onOkClick");
        Assert.Equal(16, GameData.itemDia);
        Assert.Contains("Message: No more bonus this time.", Do("click GameOverPopup onBonusClick", "screen"));
        Assert.Equal(16, GameData.itemDia);

        Do("click ComfirmPopup onOkClick", "click GameOverPopup onShopClick", "click GameShopPopup onShopClick");
        Assert.Contains("curItemCost: Price: 12", Screen());
        // One potion costs 12 gems: 16 - 12 = 4 left.
        Assert.Contains("curItemCount: Owned: 2", Do("click ItemShopPopup onItemBuyClick", "screen"));
        Assert.Equal(4, GameData.itemDia);
        string seen = Do("click ItemShopPopup onClose", "click GameShopPopup onClose", "click GameOverPopup onRestartClick", "wait 4", "screen");
        Assert.Contains("scene InGame", seen);
        // Restarting starts the new run with 2 HP potions.
        Assert.Contains("ItemHpCount: 2", seen);

        // The restarted run uses the same stage 4, level 5 settings, so it ends in game over
        // again.
        Until("popup GameOverPopup", 90);
        Assert.Contains("scene Menu", Do("click GameOverPopup onGameEndClick", "wait 2"));
    }

    [Fact]
    public void TheFreeBuildHidesTheCloudButtonShowsTheBannerAndAnInterstitialBeforeTheBonusGems()
    {
        // The flag is set before Host.Start so the menu is built as the free build.
        Scenes.Free = true;
        Host.Start();
        string seen = Do("wait 4");
        // The last banner event must be "shown", even if it was hidden earlier.
        Assert.True(seen.LastIndexOf("Ads: banner shown") > seen.LastIndexOf("Ads: banner hidden"));
        Assert.Null(GameObject.Find("_cloudBtn"));

        GameOver();
        seen = Do("click GameOverPopup onBonusClick", "screen");
        // The interstitial line must be present (index 0 or more) and come before the gems
        // message.
        Assert.InRange(seen.IndexOf("Ads: interstitial shown and closed"), 0, seen.IndexOf("You got 3 gems!"));
        Assert.Contains("Ads: interstitial shown and closed", Do("click ComfirmPopup onOkClick", "click GameOverPopup onGameEndClick", "wait 2"));
    }

    [Fact]
    public void PauseFreezesThePlayAndResumesOffersSettingsWithoutLanguageAndQuitsToTheMenu()
    {
        StartRun();
        for (int i = 0; i < 15 && GameObject.Find("Monster") == null; i++) Do("wait 1");
        Transform monster = GameObject.Find("Monster").transform;
        Assert.Contains("popup GamePausePopup", Do("click InGamePanel onPuaseClick"));
        float x = monster.position.x;
        Do("wait 3");
        // Pausing stops the monster for the whole 3 s.
        Assert.Equal(x, monster.position.x);
        Do("click GamePausePopup onResumeClick", "wait 1");
        // After resuming, monsters walk left again, so x drops.
        Assert.True(monster.position.x < x);
        Assert.DoesNotContain("[popup", Screen());

        Do("click InGamePanel onPuaseClick", "click GamePausePopup onSettingClick");
        string seen = Do("click GameSettingPopup onLanguageClick", "screen");
        Assert.Contains("Message: The language can't be changed now.", seen);
        Assert.DoesNotContain("LanguagePopup", seen);
        // Closing settings returns to the pause popup, not to play.
        Assert.Contains("[popup GamePausePopup]", Do("click ComfirmPopup onOkClick", "click GameSettingPopup onClose", "screen"));
        Assert.Contains("scene Menu", Do("click GamePausePopup onGameEndClick", "wait 2"));
    }

    [Fact]
    public void ShopSellsStatPointsForRisingGemsUpToTheLimitAndUpgradesForTheTablesGoldUpToTheLastLevel()
    {
        GameData.itemDia = 152;
        GameData.money = 1450;
        GameOver();
        Do("click GameOverPopup onShopClick", "click GameShopPopup onAttributeClick");
        // The n-th point (counting from 0) costs 2 + n + 1 gems, so points 1 to 15 cost 3 to 17.
        // The sum is 150, which leaves 152 - 150 = 2.
        for (int point = 0; point < 15; point++)
        {
            int dia = GameData.itemDia;
            Do("click StatStr onPlusClick");
            Assert.Equal(point + 1, GameData.pointStr);
            Assert.Equal(2 + point + 1, dia - GameData.itemDia);
        }
        Assert.Contains("Message: This stat is at its max.", Do("click StatStr onPlusClick", "screen"));
        Assert.Equal(15, GameData.pointStr);
        // The first Dex point costs 3, one more than the 2 gems left.
        Assert.Contains("Message: Not enough gems.", Do("click ComfirmPopup onOkClick", "click StatDex onPlusClick", "screen"));
        Assert.Equal(0, GameData.pointDex);
        Assert.Equal(2, GameData.itemDia);
        Assert.Contains("ItemDiaCount: 2", Do("click ComfirmPopup onOkClick", "screen"));

        Do("click AttributePopup onClose", "click GameShopPopup onItemClick");
        // Three Sword steps from level 1 to 4 cost 150 + 400 + 900 = 1450, exactly the gold given,
        // so money ends at 0.
        foreach (int cost in new[] { 150, 400, 900 })
        {
            long money = GameData.money;
            Assert.Contains("_upgradeCost: " + cost, Do("click ItemUpgradePopup onSlotClick Sword", "click ItemUpgradePopup onSlotUp", "screen"));
            Do("click ItemUpgradePopup onUpgradeClick");
            Assert.Equal(cost, money - GameData.money);
        }
        Assert.Equal(4, GameData.upgradeSword);
        // At level 4 the upgrade button opens no popup and spends nothing.
        Assert.DoesNotContain("popup", Do("click ItemUpgradePopup onSlotClick Sword", "click ItemUpgradePopup onUpgradeClick"));
        Assert.Equal(4, GameData.upgradeSword);
        // the top-level slot chosen after another, or first after opening, offers nothing to buy
        Assert.DoesNotContain("popup", Do("click ItemUpgradePopup onSlotClick Shield", "click ItemUpgradePopup onSlotClick Sword", "click ItemUpgradePopup onUpgradeClick"));
        // Reopens the popup and selects the top-level Sword first, before the Shield choice below.
        Do("click ItemUpgradePopup onClose", "click GameShopPopup onItemClick", "click ItemUpgradePopup onSlotClick Sword", "wait 1");
        // 149 is one below the 150 the Sword's first step cost.
        GameData.money = 149;
        Assert.Contains("Message: Not enough gold.", Do("click ItemUpgradePopup onSlotClick Shield", "click ItemUpgradePopup onUpgradeClick", "screen"));
        Assert.Equal(1, GameData.upgradeShield);
        Assert.Equal(149, GameData.money);
    }

    [Fact]
    public void ShopEquipsSkillsAndOwnedTreasuresWithTheirBonusAndAnUnpaidPurchaseGivesNoGems()
    {
        GameData.setTreasureItem(7);
        GameData.itemDia = 5;
        GameOver();
        try
        {
            // A failed in-app purchase must add no gems.
            string seen = Do("click GameOverPopup onShopClick", "click GameShopPopup onShopClick", "click ItemShopPopup onInappItem 2", "click ItemShopPopup onInappBuyClick");
            Assert.Contains("OnPurchaseFailed", seen);
            Assert.Equal(5, GameData.itemDia);

            // Slot index 5 equips skill id 6, and slot 3 equips id 4: ids are the slot index plus
            // one.
            Do("click ItemShopPopup onClose", "click GameShopPopup onSkillClick", "click SkillShopPopup onSlotClick 5", "click SkillShopPopup onEquip1Click");
            Assert.Equal(6, GameData.equipSkill01);
            Do("click SkillShopPopup onEquip2Click");
            // Equipping the skill already in slot one into slot two does not make slot two 6.
            Assert.Equal(2, GameData.equipSkill02);
            Do("click SkillShopPopup onSlotClick 3", "click SkillShopPopup onEquip2Click");
            Assert.Equal(4, GameData.equipSkill02);

            int def = Hero.getTotalDef();
            Do("click SkillShopPopup onClose", "click GameShopPopup onTreasureClick");
            // Slot 0 holds a treasure that is not owned, so equipping it leaves the slot at -1.
            Assert.Contains("_txtInfo: Not found yet.", Do("click TreasureShopPopup onSlotClick 6", "click TreasureShopPopup onSlotClick 0", "click TreasureShopPopup onEquip1Click", "screen"));
            Assert.Equal(-1, GameData.equipTreasure01);
            Do("click TreasureShopPopup onSlotClick 6", "click TreasureShopPopup onEquip1Click", "click TreasureShopPopup onEquip2Click");
            Assert.Equal(7, GameData.equipTreasure01);
            // The treasure equipped in slot one is not also put in slot two.
            Assert.Equal(-1, GameData.equipTreasure02);
            // Treasure 7 adds 20% defence, in integer arithmetic.
            Assert.Equal(def * 120 / 100, Hero.getTotalDef());

            Do("click TreasureShopPopup onClose", "click GameShopPopup onClose", "click GameOverPopup onRestartClick", "wait 4");
            InGamePanel panel = Object.FindObjectOfType<InGamePanel>();
            Assert.True(panel.treasureSlot[0].obj.activeSelf);
            // The equips carry into the restarted run: id 6 gives ThunderMagic and id 4 gives
            // BoostCritical.
            Assert.Equal(eSkillType.ThunderMagic, Hero.getSkillData(0).skillType);
            Assert.Equal(eSkillType.BoostCritical, Hero.getSkillData(1).skillType);
        }
        finally { GameData.clearAttribute(); }
    }

    [Fact]
    public void MonsterLevelRisesEachLevelupTimeSpawnsComeFromTheStageListAndTheBossFollowsTheLastLevel()
    {
        GameData.stageLevel = 3;
        GameData.monsterLevel = 3;
        Strong();
        StartRun();
        // Stage 3's monster ids. At monster level n only the first n of them may be on screen.
        List<int> list = new List<int> { 15, 16, 17, 18, 19 };
        var levelAt = new Dictionary<int, float>();
        var ids = new HashSet<int>();
        float t = 0, banner = -1;
        while (t < 90 && banner < 0)
        {
            string seen = Do("wait 0.5", "screen");
            t += 0.5f;
            // Records the first half-second at which each monster level is seen.
            if (!levelAt.ContainsKey(GameData.monsterLevel)) levelAt[GameData.monsterLevel] = t;
            foreach (EnemyBehaviour e in Engine.Objects().Select(g => g.GetComponent<EnemyBehaviour>()).Where(e => e != null))
            {
                Assert.True(list.IndexOf(e.id) >= 0 && list.IndexOf(e.id) < GameData.monsterLevel, "monster " + e.id + " at level " + GameData.monsterLevel);
                ids.Add(e.id);
            }
            // Dismisses any confirm popup that opens mid-run so play continues.
            if (seen.Contains("[popup ComfirmPopup]")) Do("click ComfirmPopup onYesClick");
            if (seen.Contains("BossBannerText")) banner = t;
        }
        // Level 5 follows level 4 after about 30 s. The half-second polling allows this window.
        Assert.InRange(levelAt[5] - levelAt[4], 29.5f, 31f);
        Assert.InRange(levelAt[4], 26, 31);
        // The boss banner comes about 10 s after the last level starts.
        Assert.InRange(banner - levelAt[5], 9.5f, 11.5f);
        Assert.Equal(3, GameData.itemDia);
        Assert.True(ids.Count >= 3);
        Do("wait 3");
        // The boss that follows is id 21 and flagged isBoss.
        Assert.Contains(Engine.Objects().Select(g => g.GetComponent<BossBehaviour>()), b => b != null && b.isBoss && b.id == 21);
    }
}
