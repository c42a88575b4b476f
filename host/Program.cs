// The start: does Unity's part for the game. Loads scene Logo, then reads one command a line.
using System;

static class Program
{
    static void Main()
    {
        Host.Start();
        string line;
        while (!UnityEngine.Application.isQuitRequested && (line = Console.ReadLine()) != null)
            Host.Run(line);
    }
}
