// The engine's scene files are not part of the project: this builds each scene that
// Application.LoadLevel names from the real scripts, with blank placeholders for the missing art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>Every class that takes one off NPC.NPCdead as it dies, in name order.</summary>
    public static readonly Type[] Monsters = new[]
    {
        typeof(NpcScorpion), typeof(NpcSilverChest), typeof(NpcUndeadArcher), typeof(NpcAward), typeof(NpcAzazel),
        typeof(NpcBalam), typeof(NpcBeetle), typeof(NpcBeliel), typeof(NpcBoneDrake), typeof(NpcBoneWolf),
        typeof(NpcCentaurs), typeof(NpcCeratops), typeof(NpcChest), typeof(NpcClodWorm), typeof(NpcCruel),
        typeof(NpcCyclops), typeof(NpcDantalian), typeof(NpcDarkDragon), typeof(NpcDesertHunter), typeof(NpcDiLong),
        typeof(NpcDiamondChest), typeof(NpcDysnomia), typeof(NpcEveritt), typeof(NpcFallenAngel), typeof(NpcFlameDragon),
        typeof(NpcGargoyle), typeof(NpcGemini1), typeof(NpcGemini2), typeof(NpcGiantLizard), typeof(NpcGoldenChest),
        typeof(NpcGreedy), typeof(NpcIpos), typeof(NpcJJchong), typeof(NpcKeres), typeof(NpcKingler),
        typeof(NpcLemegeton), typeof(NpcLordOfDeath), typeof(NpcMarbas), typeof(NpcMastema), typeof(NpcMinotaur),
        typeof(NpcNaga), typeof(NpcNemeanlion), typeof(NpcPolymnia), typeof(NpcPredator), typeof(NpcRotWorm),
        typeof(NpcStalker), typeof(NpcSwallowed), typeof(NpcSwampWorm), typeof(NpcUndead), typeof(NpcWereWolf),
        typeof(NpcWildBear), typeof(NpcWildYak), typeof(NpcZombie),
    }.OrderBy(t => t.Name, StringComparer.Ordinal).ToArray();

    /// <summary>The prefabs that a script instantiates and whose script the game holds.</summary>
    static readonly Dictionary<string, Type[]> Scripted = new Dictionary<string, Type[]>
    {
        ["NpcGiantLizard._Egg"] = new[] { typeof(Egg) },
        ["Egg._Predator"] = new[] { typeof(_Predator) },
        ["NpcNaga._SwampWorm"] = new[] { typeof(_SwampWorm) },
        ["NpcNaga.FHZ"] = new[] { typeof(FHZ) },
        ["NpcPolymnia.SBstart"] = new[] { typeof(SBstart) },
        ["SBstart.SnowBall"] = new[] { typeof(Snowball) },
        ["NpcLordOfDeath.Q1"] = new[] { typeof(_Q1) },
        ["NpcLordOfDeath.Q2"] = new[] { typeof(_Q2) },
        ["NpcWhiteKnight.GJ_1"] = new[] { typeof(GJ1) },
        ["NpcWhiteKnight.GJ_2"] = new[] { typeof(GJ2) },
        ["NpcWhiteKnight.GJ_3"] = new[] { typeof(GJ3) },
        ["GJ1.FasheGJ"] = new[] { typeof(GJfashe) },
        ["GJ2.FasheGJ"] = new[] { typeof(GJfashe) },
        ["GJ3.FasheGJ"] = new[] { typeof(GJfashe) },
        ["NpcDysnomia.Fire"] = new[] { typeof(DysnomiaFireball) },
        ["NpcGemini1.Fire"] = new[] { typeof(NPCfashe) },
        ["NpcGemini2.Fire"] = new[] { typeof(NPCfashe) },
        ["NpcUndead.fire"] = new[] { typeof(NPCfashe) },
        ["NpcUndeadArcher.fire"] = new[] { typeof(NPCfashe) },
        ["NpcLemegeton.fire"] = new[] { typeof(NPCfashe) },
        ["NpcMastema.fire"] = new[] { typeof(NPCfashe) },
        ["NpcBoneDrake.fire"] = new[] { typeof(NPCfasheLoop) },
        ["NpcFlameDragon.fire"] = new[] { typeof(NPCfasheLoop) },
        ["NpcSwampWorm.baozha"] = new[] { typeof(Baozha) },
        ["_SwampWorm.baozha"] = new[] { typeof(Baozha) },
        ["NpcDarkDragon.DarkDragonTSGJ"] = new[] { typeof(DarkDragonTSGJXS) },
        ["NpcCyclops.tou"] = new[] { typeof(Cyclops_tou) },
        ["NpcCyclops.shou2"] = new[] { typeof(Cyclops_shou2) },
    };

    /// <summary>Parts of a monster, which come and go with it, as children, rather than being instantiated.</summary>
    static readonly HashSet<string> Parts = new HashSet<string> { "NpcCyclops.tou", "NpcCyclops.shou1", "NpcCyclops.shou2", "NpcDysnomia.GQ" };

    public static readonly Vector3 Lane = new Vector3(0, 3, 0);

    /// <summary>Builds the named scene into the running one.</summary>
    public static void Build(string level)
    {
        var shared = new Dictionary<string, object>();
        switch (level)
        {
            case "loading": Script(typeof(UILoading), shared); break;
            case "start": Script(typeof(UIGamestart), shared); break;
            case "say": Script(typeof(startSay), shared); break;
            case "pass": Script(typeof(PassCG), shared); break;
            case "playing":
                GameObject castle = Script(typeof(Player), shared);
                castle.name = castle.tag = "Chengbao";
                castle.AddComponent<CbBehit>();
                castle.transform.position = new Vector3(0, -3, 0);
                castle.AddComponent<BoxCollider>().size = new Vector3(6, 1, 1);
                Script(typeof(ShakeCamera), shared).transform.position = new Vector3(0, 0, -10);
                Script(typeof(Game), shared);
                GameObject spawner = Script(typeof(NPC), shared);
                spawner.transform.position = Lane;
                // The twins come together: NpcGemini2 is a part of NpcGemini1's prefab.
                GameObject[] prefabs = Monsters.Where(t => t != typeof(NpcGemini2)).Append(typeof(NpcWhiteKnight)).Select(t => Frames.MakePrefabs(() => Monster(t))).ToArray();
                spawner.GetComponent<NPC>().Npc = prefabs;
                foreach (Type t in new[] { typeof(UIHP), typeof(UIMP), typeof(UIGold), typeof(UIDiamond), typeof(UIShop),
                    typeof(UIShopToggleZcts), typeof(UIShopToggleJcts), typeof(UIShopToggleGmzs) })
                    Script(t, shared);
                foreach (Type t in typeof(UIShop).Assembly.GetTypes().Where(t => t.Name.StartsWith("UIShopBt")).OrderBy(t => t.Name, StringComparer.Ordinal))
                    Script(t, shared);
                foreach (Type t in new[] { typeof(UIChengbao), typeof(UIGameover), typeof(UIButtonRestart), typeof(NPCsay) })
                    Script(t, shared);
                // Each panel has its own close button, whose UI is the panel that UIShop or UIChengbao moves.
                foreach (string panel in new[] { "Shop", "Chengbao" })
                {
                    shared["UI"] = shared[panel];
                    Script(typeof(UIClose), shared).name = "UIClose." + panel;
                }
                break;
        }
    }

    /// <summary>A scene object named after its script, carrying the widgets that scripts look up on themselves.</summary>
    static GameObject Script(Type type, Dictionary<string, object> shared)
    {
        var go = new GameObject(type.Name);
        go.AddComponent<UILabel>();
        go.AddComponent<UIScrollBar>();
        go.AddComponent<UIButton>();
        go.AddComponent<Animator>();
        Fill(go.AddComponent(type), shared);
        return go;
    }

    /// <summary>A monster prefab at the top of the lane, with a Rigidbody and a BoxCollider.</summary>
    public static GameObject Monster(Type type)
    {
        GameObject go = Carrier(type.Name, new[] { type });
        go.transform.position = Lane;
        if (type == typeof(NpcGemini1))
        {
            GameObject twin = Part(go, typeof(NpcGemini2), new Vector3(1.5f, 0, 0));
            go.GetComponent<NpcGemini1>().Another = twin;
            twin.GetComponent<NpcGemini2>().Another = go;
        }
        if (type == typeof(NpcDarkDragon))
        {
            // The wave: five orbs apart, which fly to the point where they gather and power the dragon up.
            GameObject wave = go.GetComponent<NpcDarkDragon>().DarkDragonTSGJ;
            var gather = new GameObject("Jihedian") { tag = "JIheGJ" };
            gather.transform.position = Lane - new Vector3(0, 0.5f, 0);
            gather.AddComponent<BoxCollider>();
            gather.transform.parent = wave.transform;
            for (int i = 0; i < 5; i++)
                Part(wave, typeof(DarkDragonGJ), new Vector3(1.2f * (i - 2), 0, 0)).GetComponent<DarkDragonGJ>().Jihedian = gather;
        }
        if (type == typeof(NpcDysnomia))
        {
            // Her wheel carries the three parts, apart from her body and from each other.
            GameObject wheel = go.GetComponent<NpcDysnomia>().GQ;
            Type[] parts = { typeof(GQ1), typeof(GQ2), typeof(GQ3) };
            for (int i = 0; i < parts.Length; i++) Part(wheel, parts[i], new Vector3(1.5f * (i - 1), -1.5f, 0));
        }
        return go;
    }

    /// <summary>An object carrying the game's scripts, with a Rigidbody and a BoxCollider, its fields filled.</summary>
    public static GameObject Carrier(string name, Type[] scripts)
    {
        GameObject go = Placeholder(name);
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        foreach (Type t in scripts) go.AddComponent(t);
        if (scripts[0] == typeof(NPCfasheLoop)) go.GetComponent<BoxCollider>().size = new Vector3(1, 6, 1);
        foreach (Type t in scripts) Fill(go.GetComponent(t), null);
        return go;
    }

    /// <summary>A carrier of the script, a child of the parent at the offset from it.</summary>
    static GameObject Part(GameObject parent, Type script, Vector3 offset)
    {
        GameObject part = Carrier(script.Name, new[] { script });
        part.transform.position = parent.transform.position + offset;
        part.transform.parent = parent.transform;
        return part;
    }

    /// <summary>
    /// Fills each empty public field with a blank placeholder. In a scene, the scripts' GameObject
    /// fields of one name share one object, as the shop's panels are shared by its tab toggles.
    /// </summary>
    static void Fill(Component script, Dictionary<string, object> shared)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(script) != null) continue;
            string key = script.GetType().Name + "." + f.Name;
            object value;
            if (shared != null && f.FieldType == typeof(GameObject) && shared.TryGetValue(f.Name, out value)) { }
            else if (f.FieldType == typeof(GameObject[]))
            {
                // Spawn points apart across the lane, between the monster and the castle.
                var points = new GameObject[6];
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = Placeholder(f.Name + i);
                    points[i].transform.position = new Vector3(1.2f * i - 3, 1, 0);
                }
                value = points;
            }
            else if (Scripted.TryGetValue(key, out Type[] scripts))
                value = Carrier(f.Name, scripts);
            else if (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType))
            {
                GameObject blank = Placeholder(shared == null ? f.Name : key);
                if (f.FieldType == typeof(UILabel) || f.FieldType == typeof(UISprite) || f.FieldType == typeof(UIButton) || f.FieldType == typeof(UIScrollBar))
                    blank.AddComponent(f.FieldType);
                value = f.FieldType == typeof(GameObject) ? blank : (object)blank.GetComponent(f.FieldType);
            }
            else continue;
            if (Parts.Contains(key))
            {
                GameObject part = (GameObject)value;
                if (part.GetComponent<BoxCollider>() == null) part.AddComponent<BoxCollider>();
                part.transform.position = script.transform.position;
                part.transform.parent = script.transform;
            }
            // Dysnomia's fireballs fly along their up, from her Hitdian: turned, it faces the castle.
            if (key == "NpcDysnomia.Hitdian") ((GameObject)value).transform.Rotate(0, 0, 180, Space.World);
            if (shared != null && f.FieldType == typeof(GameObject)) shared[f.Name] = value;
            f.SetValue(script, value);
        }
    }

    /// <summary>A blank object with what the scripts look up on a field's object.</summary>
    static GameObject Placeholder(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<TextMesh>();
        go.AddComponent<Animator>();
        go.AddComponent<TweenAlpha>();
        go.AddComponent<TweenPosition>();
        go.AddComponent<TweenScale>();
        return go;
    }
}
