// The host's scenes around the play: story, hero choice, final story, endings and credits.
public static partial class Scenes
{
    static void Story() { }
    static void IntroGame() { }
    static void FinalStory() { }
    static void Ending(string name) { }
    static void Credits() { }
}
