// The start: does Unity's part for the game. Loads scene Logo, then reads one command a line;
// with the word free, the free build's scenes.
using System;

static class Program
{
    static void Main(string[] args)
    {
        Scenes.Free = Array.IndexOf(args, "free") >= 0;
        Host.Start();
        string line;
        while (!UnityEngine.Application.isQuitRequested && (line = Console.ReadLine()) != null)
            Host.Run(line);
    }
}
