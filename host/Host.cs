// The host's commands: wait, click, touch, tap and screen, as a player would give them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// All host output goes through Print; Start hands Debug.Output a lambda that reads Print on
    /// each call, so assigning Print later still redirects debug lines too.
    /// </summary>
    public static Action<string> Print = Console.WriteLine;
    /// <summary>
    /// Popup objects already announced, so ShowPopups prints each popup once while it lives.
    /// </summary>
    static readonly HashSet<GameObject> popups = new HashSet<GameObject>();
    /// <summary>
    /// Guards the OnSceneLoaded subscription so that repeated Start calls add the printing handler
    /// once, not once per call, which would print each scene twice.
    /// </summary>
    static bool started;

    /// <summary>Starts the game afresh at scene Logo.</summary>
    public static void Start()
    {
        Engine.Reset();
        popups.Clear();
        Debug.Output = line => Print(line);
        Engine.SceneBuilder = Scenes.Build;
        if (!started) Engine.OnSceneLoaded += scene => Print("scene " + scene);
        started = true;
        Popups.Register();
        SceneManager.LoadScene("Logo");
        Engine.Flush();
    }

    /// <summary>Runs one command line.</summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so "click  Menu   Open" still yields three words; a blank
        // line returns at once.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // Invariant culture, so "wait 0.5" means half a second whatever the machine's
                // locale.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                // A fourth word, if present, is the single argument: "click Shop Buy 2" calls
                // Click("Shop", "Buy", "2").
                Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                Engine.Step(1f / 60f);
                break;
            case "touch":
                // Of several objects with the same name, the leftmost by x is touched.
                GameObject target = Engine.Objects().Where(g => g.name == words[1]).OrderBy(g => g.transform.position.x).FirstOrDefault();
                if (target == null) { Print("no object " + words[1]); return; }
                Collider2D box = target.GetComponentInChildren<Collider2D>();
                // Aims at the midpoint of the collider's Box: min (-1, 0) and max (1, 2) give (0,
                // 1); without a collider, the object's own position is used.
                Vector3 at = box != null ? (Vector3)((box.Box.min + box.Box.max) * 0.5f) : target.transform.position;
                Input.SetTouch(Camera.main.WorldToScreenPoint(at));
                Engine.Step(1f / 60f);
                break;
            case "tap":
                Input.SetTouch(Vector2.zero);
                Input.SetMouse(Vector3.zero);
                Engine.Step(1f / 60f);
                break;
            case "screen":
                Screen();
                break;
            default:
                Print("unknown command " + words[0]);
                break;
        }
        // Runs after each command that leaves the switch by break, announcing popups that appeared
        // during it.
        ShowPopups();
    }

    static void Click(string name, string method, string arg)
    {
        GameObject target = GameObject.Find(name);
        if (target == null) { Print("no object " + name); return; }
        foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
        {
            // Takes the first method, public or not, whose name matches and whose parameter count
            // is 1 when an argument was given and 0 otherwise.
            MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            object value = null;
            if (arg != null)
            {
                Type type = m.GetParameters()[0].ParameterType;
                // Enum parameters parse the word by member name; other types convert it, so "2"
                // becomes 2 for an int.
                value = type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
            }
            // Only the first component with a matching method is looked at; the call itself goes
            // out by SendMessage to the whole object.
            target.SendMessage(method, value);
            return;
        }
        Print("no method " + method + " on " + name);
    }

    static void ShowPopups()
    {
        GameObject root = GameObject.FindGameObjectWithTag("PopupRoot");
        if (root == null) return;
        foreach (Transform t in root.transform)
            if (popups.Add(t.gameObject)) Print("popup " + t.gameObject.name);
        // Destroyed popups compare equal to null in Unity and are dropped, so the set keeps only
        // live ones.
        popups.RemoveWhere(g => g == null);
    }

    /// <summary>The active scene, the open popups and every active text.</summary>
    public static void Screen()
    {
        Print("[scene " + SceneManager.GetActiveScene().name + "]");
        GameObject root = GameObject.FindGameObjectWithTag("PopupRoot");
        if (root != null)
            foreach (Transform t in root.transform)
                if (t.gameObject.activeSelf) Print("[popup " + t.gameObject.name + "]");
        foreach (GameObject g in Engine.Objects())
        {
            foreach (Text text in g.GetComponents<Text>())
                if (text.enabled && !string.IsNullOrEmpty(text.text)) Print(g.name + ": " + text.text.Replace("\n", " / "));
            foreach (TextMesh mesh in g.GetComponents<TextMesh>())
                if (!string.IsNullOrEmpty(mesh.text)) Print(g.name + ": " + mesh.text.Replace("\n", " / "));
        }
    }
}
