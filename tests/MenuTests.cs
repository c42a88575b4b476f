/*
 * Drives the game from its logo and menu by host command lines, then checks the printed screen
 * text, GameObjects found by name and GameData values. Each test inherits Play, so it starts from
 * fresh static data with the host already started. Setting GameData and then calling Host.Start
 * again begins a new run that reads those values, which is how the tests stage a saved game, a
 * score or a language. Waits of four seconds let the logo give way to the menu before its buttons
 * are clicked.
 */
using UnityEngine;
using Xunit;

/// <summary>The jobs around the play: menu, new game, story, hero choice, credits, quit.</summary>
public class MenuTests : Play
{
    [Fact]
    public void LogoLeadsToMenuShowingBestScoreContinueAndSavedLanguageTitle()
    {
        Assert.Contains("[scene Menu]", Do("wait 4", "screen"));
        Assert.Null(GameObject.Find("_continueBtn"));
        Assert.NotNull(GameObject.Find("Title_en"));

        GameData.curGameScore = 1234;
        GameData.continueGame = 1;
        GameData.optionLanguage = "ko-KR";
        // The restart is what rebuilds the menu from the score, the saved game and the Korean
        // language just set.
        Host.Start();
        string seen = Do("wait 4", "screen");
        Assert.Contains("Score: 1234", seen);
        Assert.NotNull(GameObject.Find("_continueBtn"));
        Assert.NotNull(GameObject.Find("Title_ko"));
        Assert.Null(GameObject.Find("Title_en"));
    }

    [Fact]
    public void NewGameGoesThroughTheStoryToTheHeroChoice()
    {
        Do("wait 4", "click MenuPanel onNewClick");
        Assert.Contains("[popup ComfirmPopup]", Screen());
        // The long wait lets the story play to its end without a skip, so both scenes appear in
        // what was printed.
        string seen = Do("click ComfirmPopup onYesClick", "wait 2", "wait 20");
        Assert.Contains("scene Story", seen);
        Assert.Contains("scene IntroGame", seen);

        // a saved game at stage 2: skipping the story, then cancelling the hero choice, it goes on
        GameData.continueGame = 1;
        GameData.stageLevel = 2;
        Host.Start();
        seen = Do("wait 4", "click MenuPanel onNewClick", "click ComfirmPopup onYesClick", "wait 2", "click StoryPanel onSkipClick", "wait 2");
        Assert.Contains("scene IntroGame", seen);
        seen = Do("click IntroGamePanel onGameCancel", "wait 2", "click MenuPanel onContinueClick", "wait 2");
        Assert.Contains("scene InGame", seen);
        Assert.Equal(0, GameData.endingGame);
    }

    [Fact]
    public void HeroChoiceSetsGaugesAndStartSavesTheHero()
    {
        Do("wait 4", "click MenuPanel onNewClick", "click ComfirmPopup onYesClick", "wait 2", "click StoryPanel onSkipClick", "wait 2");
        Assert.Contains("Str: 20", Do("click IntroGamePanel onKnightClick 0", "screen"));
        Assert.Contains("Int: 25", Do("click IntroGamePanel onWizardClick 1", "screen"));
        Assert.Contains("Int: 25", Do("click IntroGamePanel onTheifClick 2", "screen"));
        Assert.Contains("scene InGame", Do("click IntroGamePanel onGameStart", "wait 2"));
        Assert.Equal("Wizard", GameData.selectCharacter);
        Assert.Equal(1, GameData.continueGame);

        Host.Start();
        Do("wait 4", "click MenuPanel onNewClick", "click ComfirmPopup onYesClick", "wait 2", "click StoryPanel onSkipClick", "wait 2");
        // After a restart, cancelling the hero choice returns to the menu.
        Assert.Contains("scene Menu", Do("click IntroGamePanel onGameCancel", "wait 2"));
    }

    [Fact]
    public void CreditsAndATapReturnToTheMenu()
    {
        Assert.Contains("scene Credits", Do("wait 4", "click MenuPanel onCreditsClick", "wait 1"));
        Assert.Contains("scene Menu", Do("tap", "wait 2"));
    }

    [Fact]
    public void EndAndYesQuit()
    {
        Do("wait 4", "click MenuPanel onEndClick", "click ComfirmPopup onYesClick");
        // The stub's Quit only raises this flag, so the flag is what shows that the game asked to
        // quit.
        Assert.True(Application.isQuitRequested);
    }
}
