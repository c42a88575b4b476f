public static partial class Scenes
{
    static void Story() { }
    static void IntroGame() { }
    static void InGame() { }
    static void FinalStory() { }
    static void Ending(string name) { }
    static void Credits() { }
}
