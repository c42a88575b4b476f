// The host's scenes around the play: story, hero choice, final story, endings and credits.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Story()
    {
        StoryPanel panel = Make.Add<StoryPanel>("StoryPanel");
        panel.gameObject.AddComponent<Animator>().AddEvent("", 3f, "onStoryFinish"); // the panel's intro clip ends
        Make.Text("Skip", panel.transform, "Skip");
        // The scene is both a field of the panel and its own top-level object, and it is hidden at
        // the end of Story.
        StoryScene scene = panel.storyScene = Make.Add<StoryScene>("StoryScene");
        // The two speech lists are created inline and stored in the scene's fields before Cutscene
        // fills them, so the scene holds the very bubbles made there.
        Cutscene(scene.transform, out scene._scene, out scene._character, scene._speechL = new List<GameObject>(), scene._speechR = new List<GameObject>(),
            "What a quiet day...", "The monsters are coming!", "Monsters? Then I must go.", "Wait for me, I am coming!", "Hurry, hero!");
        scene.gameObject.SetActive(false);
    }

    /// <summary>A story cutscene: the hero on the left with its bubbles, a speaker off to the right with its own.</summary>
    static void Cutscene(Transform root, out GameObject scene, out GameObject hero, List<GameObject> left, List<GameObject> right, params string[] lines)
    {
        scene = Make.Obj("Scene", root);
        // The hero stands at x = -2 and the speaker at x = 7.7, both at y = 0.
        hero = Make.Obj("Character", scene.transform, null, -2f, 0f);
        Transform other = Make.Obj("Speaker", scene.transform, null, 7.7f, 0f).transform;
        string[] names = { "SpeechL1", "SpeechR1", "SpeechL2", "SpeechL3", "SpeechR2" };
        for (int i = 0; i < lines.Length; i++)
        {
            // Character 6 is the one after "Speech", so "SpeechR1" gives 'R' and a bubble on the
            // right.
            bool isLeft = names[i][6] == 'L';
            TextMesh bubble = Make.Add<TextMesh>(names[i], isLeft ? hero.transform : other);
            // Each bubble floats 2 above its speaker and starts hidden.
            bubble.transform.localPosition = new Vector3(0, 2f, 0);
            bubble.text = lines[i];
            bubble.gameObject.SetActive(false);
            (isLeft ? left : right).Add(bubble.gameObject);
        }
    }

    static void IntroGame()
    {
        IntroGamePanel panel = Make.Add<IntroGamePanel>("IntroGamePanel");
        // Each gauge is a HealthBar with a UI Bar and a Text labelled with the stat, e.g. GaugeStr
        // showing "Str".
        HealthBar Gauge(string stat)
        {
            HealthBar bar = Make.Add<HealthBar>("Gauge" + stat, panel.transform);
            bar.healthBar = Make.UI("Bar", bar.transform);
            bar.healthText = Make.Text(stat, bar.transform);
            return bar;
        }
        panel._gaugeStr = Gauge("Str");
        panel._gaugeDex = Gauge("Dex");
        panel._gaugeInt = Gauge("Int");
        panel._gaugeHp = Gauge("Hp");
        panel._gaugeDef = Gauge("Def");
        // _characters follows this order: Knight at 0, Wizard at 1, Theif at 2.
        foreach (string hero in new[] { "Knight", "Wizard", "Theif" })
        {
            GameObject g = Make.Obj(hero, panel.transform);
            g.AddComponent<Animator>();
            g.AddComponent<SpriteRenderer>();
            panel._characters.Add(g);
        }
    }

    static void FinalStory()
    {
        FinalStoryPanel panel = Make.Add<FinalStoryPanel>("FinalStoryPanel");
        string[] lines = { "The last boss has fallen.", "Yet monsters still roam the land.", "The journey goes on." };
        // Story1 to Story3 start hidden and are added to storyList in reading order.
        for (int i = 0; i < lines.Length; i++)
        {
            Text text = Make.Text("Story" + (i + 1), panel.transform, lines[i]);
            text.gameObject.SetActive(false);
            panel.storyList.Add(text);
        }
        Make.Text("Skip", panel.transform, "Skip");
        FinalStoryScene scene = panel.storyScene = Make.Add<FinalStoryScene>("FinalStoryScene");
        Cutscene(scene.transform, out scene._scene, out scene._character, scene._speechL = new List<GameObject>(), scene._speechR = new List<GameObject>(),
            "Peace at last...", "Help! More monsters!", "Again? Then I must go.", "Hold on, I am coming!", "Hurry, hero!");
        scene.gameObject.SetActive(false);
    }

    static void Ending(string name)
    {
        EndingPanel panel = Make.Add<EndingPanel>("EndingPanel");
        panel.gameObject.AddComponent<Animator>().AddEvent("", 12f, "onResult"); // the ending clip reaches its results
        panel.endingObj = Make.UI("Ending", panel.transform);
        // Only the name FinalEnding picks the peace text; any other name gets the
        // unfinished-journey text.
        panel.storyObj = Make.Text("Story", panel.endingObj.transform, name == "FinalEnding"
            ? "The last boss is gone for good.\nThe land is at peace.\nThank you for playing!" : "The hero won the day.\nBut the journey is not over...").gameObject;
        panel.resultObj = Make.UI("Result", panel.endingObj.transform);
        panel.resultTxt = Make.Text("ResultText", panel.resultObj.transform);
        // Result is hidden inside Ending, and Ending itself is hidden too.
        panel.resultObj.SetActive(false);
        panel.endingObj.SetActive(false);
        // One Player at x = -2 parents the three ending heroes.
        Transform player = Make.Obj("Player", null, null, -2f, 0f).transform;
        foreach (string hero in new[] { "Knight", "Wizard", "Theif" })
        {
            EndingCharacter c = Make.Add<EndingCharacter>(hero, player);
            c._animator = c.gameObject.AddComponent<Animator>();
            c._animator.AddEvent("isEnding", 3f, "endingComplete"); // the ending clip's last frame
            c.gameObject.AddComponent<SpriteRenderer>();
            c._shadow = Make.Obj("Shadow", c.transform).transform;
            c._fxDash = Make.Add<ParticleSystem>("FxDash", c.transform);
            c._fxHeart = Make.Add<ParticleSystem>("FxHeart", c.transform);
            // The heart effect and each hero start hidden; the dash effect does not.
            c._fxHeart.gameObject.SetActive(false);
            c.gameObject.SetActive(false);
        }
    }

    static void Credits()
    {
        CreditsPanel panel = Make.Add<CreditsPanel>("CreditsPanel");
        // One Text holds the whole roll, its lines split by newlines.
        Make.Text("Credits", panel.transform, "Credits\nGame design, art and programming\nMusic and sound\n\nThank you for playing!");
    }
}
