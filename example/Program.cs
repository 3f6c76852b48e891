// The start: plays the engine's part for the game's scripts. It begins in "loading", builds each
// scene that Application.LoadLevel names, and takes the player's touches as lines on standard input:
//   wait S       play S seconds of frames
//   click NAME   click the object NAME, then play a frame
//   tap [NAME]   touch the living monster nearest the castle (HitPt), or the object NAME nearest it;
//                skill 1..3 [NAME] casts HitJN1..HitJN3 there
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    static readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
    static readonly HashSet<TextMesh> popups = new HashSet<TextMesh>();

    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Frames.BuildScene = level =>
        {
            Scenes.Build(level);
            Console.WriteLine("== scene " + level + " loaded; click takes: " + string.Join(", ", Clickable().Select(o => o.name)));
        };
        Frames.Load("loading");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (Run(words)) Report();
        }
    }

    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0:
                for (int i = 0; i < Math.Round(seconds / Frames.Step); i++) Frames.Play();
                return true;
            case "click" when words.Length == 2:
                GameObject target = Clickable().FirstOrDefault(o => o.name == words[1]);
                if (target == null) { Console.WriteLine("nothing named " + words[1] + " takes a click here"); return false; }
                UIButton button = target.GetComponent<UIButton>();
                if (button != null && !button.isEnabled) { Console.WriteLine(words[1] + " is disabled and takes no click"); return false; }
                target.SendMessage("OnClick");
                Frames.Play();
                return true;
            case "tap" when words.Length <= 2:
                return Touch("HitPt", words.ElementAtOrDefault(1));
            case "skill" when words.Length is 2 or 3 && (words[1] == "1" || words[1] == "2" || words[1] == "3"):
                return Touch("HitJN" + words[1], words.ElementAtOrDefault(2));
        }
        Console.WriteLine("unknown command: " + string.Join(" ", words) + " (wait S, click NAME, tap [NAME], skill 1|2|3 [NAME])");
        return false;
    }

    /// <summary>
    /// A touch is an object with the tag and a box collider, for one frame, at the object named
    /// nearest the castle, or without a name at the living monster nearest it.
    /// </summary>
    public static bool Touch(string tag, string name)
    {
        IEnumerable<GameObject> targets = name == null ? Monsters().Where(o => (int)HP(o) > 0) : Frames.Objects.Where(o => o.name == name);
        GameObject target = targets.OrderBy(o => o.transform.position.y).FirstOrDefault();
        if (target == null) { Console.WriteLine(name == null ? "no monster to touch" : "nothing named " + name + " to touch"); return false; }
        var touch = new GameObject(tag) { tag = tag };
        touch.transform.position = target.transform.position;
        touch.AddComponent<BoxCollider>();
        Frames.Play();
        UnityEngine.Object.Destroy(touch);
        return true;
    }

    static IEnumerable<GameObject> Clickable() =>
        Frames.Objects.Where(o => o.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null));

    /// <summary>The objects whose script has an HP, with it.</summary>
    static IEnumerable<GameObject> Monsters() => Frames.Objects.Where(o => HP(o) != null);

    static object HP(GameObject o)
    {
        foreach (Component c in o.GetComponents<MonoBehaviour>())
        {
            FieldInfo f = c.GetType().GetField("HP", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null && f.FieldType == typeof(int)) return f.GetValue(f.IsStatic ? null : c);
        }
        return null;
    }

    static void Report()
    {
        Console.WriteLine($"scene {Application.loadedLevelName}{(Time.timeScale == 0 ? " (paused)" : "")}  level {Game.level}  Hp {Player.Hp}/{Player.HpMax}  Mp {Player.Mp}/{Player.MpMax}  Gold {Game.Gold}  Diamonds {Game.Diamonds}");
        foreach (GameObject m in Monsters()) Console.WriteLine($"  {m.name} HP {HP(m)} at {m.transform.position}");
        foreach (GameObject o in Frames.Objects)
        {
            UILabel label = o.GetComponent<UILabel>();
            if (label == null || (shown.TryGetValue(label, out string before) && before == label.text)) continue;
            shown[label] = label.text;
            if (label.text != "") Console.WriteLine($"  {o.name}: {label.text}");
        }
        foreach (TextMesh number in Frames.Objects.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null && t.text != null))
            if (popups.Add(number)) Console.WriteLine($"  {number.gameObject.name} shows {number.text}");
    }
}
