// The tests' start: the host begins the game afresh in a temporary folder, runs the host's own
// commands in process and keeps what it printed.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly StringBuilder output = new StringBuilder();
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>The game's static values as a fresh process has them, put back before each test.</summary>
    static readonly (FieldInfo field, object value)[] statics = typeof(GameData).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected Play()
    {
        foreach (var (field, value) in statics) field.SetValue(null, value);
        Application.persistentDataPath = folder;
        UnityEngine.Random.InitState(7);
        Scenes.Free = false;
        Host.Print = line => output.AppendLine(line);
        Host.Start();
    }

    /// <summary>Runs the game a few frames at a time until the condition holds, at most the given seconds.</summary>
    protected bool Until(Func<bool> done, float seconds, string step = "0.05")
    {
        for (float t = 0; t < seconds && !done(); t += float.Parse(step)) Do("wait " + step);
        return done();
    }

    /// <summary>Runs host command lines and gives what they printed.</summary>
    protected string Do(params string[] lines)
    {
        int from = output.Length;
        foreach (string line in lines) Host.Run(line);
        return output.ToString(from, output.Length - from);
    }

    protected string Screen() => Do("screen");

    /// <summary>Continues a saved game with the hero from the menu, every tutorial already seen unless asked.</summary>
    protected string StartRun(string hero = "Knight", bool tutorials = false)
    {
        Do("wait 4");
        GameData.selectCharacter = hero;
        GameData.continueGame = 1;
        if (!tutorials)
            foreach (eTutorialID id in Enum.GetValues(typeof(eTutorialID))) GameData.setTutorial(id, 1);
        return Do("click MenuPanel onContinueClick", "wait 4");
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
        PlayerPrefs.Save();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}
