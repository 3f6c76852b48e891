/*
 * Runs one theory over each monster type in Scenes.Monsters, plus NpcWhiteKnight. Battle loads
 * "playing" at a chosen level, with the spawner's list swapped for that monster's prefab, plays
 * one frame and returns the spawned component. Private fields such as HP, ATK, BeHiting and Mode
 * are read and set by reflection through World.Field and World.SetField. The theory then checks,
 * in order, HP growth with the level, hits, crits and misses, striking the castle, pay and level
 * advance on death, and striking again when met a second time in the same run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MonsterTests
{
    public MonsterTests() => World.Reset();

    /// <summary>
    /// MemberData needs each case as an object array, so every type becomes a one-element row.
    /// </summary>
    public static IEnumerable<object[]> All => Scenes.Monsters.Append(typeof(NpcWhiteKnight)).Select(t => new object[] { t });

    /// <summary>"playing" at the level, its spawner bringing the monster's prefab; returns the monster.</summary>
    static Component Battle(Type t, int level, bool fresh = true)
    {
        if (fresh) World.Reset();
        Player.PtJclv = 2;
        Game.level = level;
        Frames.Load("playing");
        // Asking for NpcGemini2 loads NpcGemini1's prefab. The search below then finds the
        // NpcGemini2 component among all objects, so the first twin's prefab must bring the
        // second.
        World.Get<NPC>().Npc = new[] { Frames.MakePrefabs(() => Scenes.Monster(t == typeof(NpcGemini2) ? typeof(NpcGemini1) : t)) };
        Frames.Play();
        // First throws when no object carries the type, which fails the test at once.
        return Frames.Objects.Select(o => o.GetComponent(t)).First(c => c != null);
    }

    static int HP(Component m) => (int)World.Field(m, "HP");

    [Theory]
    [MemberData(nameof(All))]
    public void EachMonsterScalesIsHitStrikesTheCastleAndPaysWhenKilled(Type t)
    {
        // Both battles are fresh, so the level-4 HP comes from a separate world; only the level-3
        // monster is used afterwards.
        int hpAtFour = HP(Battle(t, 4));
        Component m = Battle(t, 3);
        int hp = HP(m);
        Assert.True(hpAtFour > hp, "HP grows with Game.level");

        // Dysnomia divides every hit by 5; a chest rolls no hit, so it never misses.
        int divide = t == typeof(NpcDysnomia) ? 5 : 1;
        bool rolls = !t.Name.EndsWith("Chest");
        World.Touch("HitPt", m.transform.position);
        // A plain hit takes PtAttack, with integer division for Dysnomia: a PtAttack of 12 costs
        // her 12 / 5 = 2.
        Assert.Equal(hp - Player.PtAttack / divide, HP(m));
        // With Crit at 100 the hit is critical: 1.5 times PtAttack, cut to int before her
        // division, so 12 gives 18, and 18 / 5 = 3 for her.
        Player.Crit = 100;
        World.Touch("HitPt", m.transform.position);
        Assert.Equal(hp - Player.PtAttack / divide - (int)(Player.PtAttack * 1.5) / divide, HP(m));
        hp = HP(m);
        // With both rates below zero, a rolled hit misses and a "Miss!!" text appears. A chest
        // rolls nothing and takes the full PtAttack.
        Player.HitRate = -1;
        Player.Crit = -1;
        World.Touch("HitPt", m.transform.position);
        Assert.Equal(rolls ? hp : hp - Player.PtAttack, HP(m));
        Assert.Equal(rolls, Frames.Objects.Any(o => o.GetComponent<TextMesh>()?.text == "Miss!!"));
        if (t.GetField("BeHiting", BindingFlags.Instance | BindingFlags.NonPublic) != null)
        {
            Player.HitRate = 100;
            World.Wait(1.5f);
            World.Touch("HitPt", m.transform.position);
            World.Wait(0.1f);
            Assert.True((bool)World.Field(m, "BeHiting"), "a hit after an earlier stagger has run out staggers again");
        }

        // Plays until castle Hp first changes, at most 2000 frames, and returns the loss, or 0 if
        // nothing landed. For the Cyclops it forces the striking mode first.
        int Strike()
        {
            NpcDarkDragon.DarkDragonPower = 3;
            // The Cyclops' wait ends with a roll, 1 holds out a hand and 2 strikes: end it with a 2.
            if (t == typeof(NpcCyclops))
            {
                NpcCyclops.Wait = false;
                World.SetField(m, "Mode", 2);
            }
            int before = Player.Hp;
            for (int i = 0; i < 2000 && Player.Hp == before; i++) Frames.Play();
            return before - Player.Hp;
        }
        if (rolls)
        {
            int lost = Strike();
            Assert.True(lost > 0, "strikes the castle");
            FieldInfo atk = t.GetField("ATK", BindingFlags.Instance | BindingFlags.NonPublic);
            // The expected strike is ATK less Def, held between 1 and ATK: ATK 20 with Def 5 gives
            // 15, and with Def 25 gives 1. A type without an ATK field gives 0 and skips the
            // check.
            int strike = atk == null ? 0 : Mathf.Clamp((int)atk.GetValue(m) - Player.Def, 1, (int)atk.GetValue(m));
            // The loss must be a whole number of strikes, since more than one can land in the
            // frame where Hp changes: two strikes of 15 give 30.
            if (strike > 0 && t != typeof(NpcWhiteKnight) && t != typeof(NpcDarkDragon))
                Assert.Equal(0, lost % strike);
        }

        int level = Game.level, paid = Game.Gold + Game.Diamonds;
        // Each part of the monster is found, and for a twin the other twin too, so zeroing every
        // HP kills the pair together.
        foreach (Component part in Frames.Objects.Select(o => o.GetComponent(t) ?? o.GetComponent(t == typeof(NpcGemini1) ? typeof(NpcGemini2) : typeof(NpcGemini1))).Where(c => c != null))
            World.SetField(part, "HP", 0);
        World.Wait(4.5f);
        if (t == typeof(NpcWhiteKnight))
        {
            // Killing the White Knight loads the "pass" scene instead of paying, so nothing more
            // is checked for it.
            Assert.Equal("pass", Application.loadedLevelName);
            return;
        }
        Assert.True(Game.Gold + Game.Diamonds > paid, "pays");
        Assert.Equal(level + 1, Game.level); // the twins each pay, and their level counts both
        if (rolls)
        {
            // Met again in the same run, as a restart after a game over brings it, it fights as before.
            m = Battle(t, level, fresh: false);
            Assert.True(Strike() > 0, "strikes the castle when met again");
        }
    }
}
