// The host's InGame scene: what Unity's scene file would hold for the play itself.
public static partial class Scenes
{
    static void InGame() { }
}
