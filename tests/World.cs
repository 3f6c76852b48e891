using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the scenes as the example does: Scenes builds them and the stand-in plays the frames.</summary>
static class World
{
    /// <summary>The game's static fields as they stand before any test, put back by Reset.</summary>
    static readonly (FieldInfo, object)[] statics = typeof(Player).Assembly.GetTypes()
        .Where(t => t.Namespace == null && !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    /// <summary>A fresh start: statics and saved keys cleared, every roll a hit and none critical.</summary>
    public static void Reset()
    {
        foreach ((FieldInfo f, object value) in statics) f.SetValue(null, value);
        File.Delete(PlayerPrefs.file);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Player.HitRate = 100;
        Player.Crit = -1;
        Frames.BuildScene = Scenes.Build;
    }

    public static void Load(string level)
    {
        Frames.Load(level);
        Frames.Play();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frames.Step); i++) Frames.Play();
    }

    public static GameObject Find(string name) => Frames.Objects.First(o => o.name == name);

    public static T Get<T>() where T : Component => Frames.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    public static string Label(string name) => Find(name).GetComponent<UILabel>().text;

    /// <summary>A click as the host sends it: a disabled button takes none.</summary>
    public static void Click(string name)
    {
        GameObject target = Find(name);
        if (target.GetComponent<UIButton>()?.isEnabled != false) target.SendMessage("OnClick");
    }

    /// <summary>A touch tagged tag at the position, for one frame.</summary>
    public static void Touch(string tag, Vector3 at)
    {
        var touch = new GameObject(tag) { tag = tag };
        touch.transform.position = at;
        touch.AddComponent<BoxCollider>();
        Frames.Play();
        UnityEngine.Object.Destroy(touch);
        Frames.Play();
    }

    /// <summary>"playing" at the level that brings T in the example's order of monsters; returns T.</summary>
    public static T Battle<T>() where T : Component
    {
        Frames.Load("playing");
        Game.level = 1 + Array.FindIndex(Get<NPC>().Npc, p => p.GetComponent<T>() != null);
        Frames.Play();
        return Get<T>();
    }

    /// <summary>"playing" with a spawner that brings nothing, so no monster interferes.</summary>
    public static void Quiet()
    {
        Frames.Load("playing");
        Get<NPC>().Npc = new[] { Frames.MakePrefabs(() => new GameObject("nothing")) };
        Frames.Play();
    }

    /// <summary>A copy of the example's prefab carrying T, brought in at the position.</summary>
    public static T Bring<T>(float x, float y) where T : Component
    {
        GameObject prefab = Frames.MakePrefabs(() => Scenes.Carrier(typeof(T).Name, new[] { typeof(T) }));
        var copy = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
        return copy.GetComponent<T>();
    }

    public static bool Gone(Component c) => !Frames.Objects.Contains(c.gameObject);

    public static object Field(object script, string name)
    {
        FieldInfo f = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        return f.GetValue(f.IsStatic ? null : script);
    }

    public static void SetField(object script, string name, object value)
    {
        FieldInfo f = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        f.SetValue(f.IsStatic ? null : script, value);
    }
}
