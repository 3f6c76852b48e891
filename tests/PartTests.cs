/*
 * Tests the pieces that bosses send out or leave on the field, one mechanic per test. Tests using
 * World.Quiet and World.Bring place one piece alone, with the castle at the 1000 Hp that their
 * assertions expect; tests using World.Battle<T> fight the whole boss. Pieces are driven by
 * setting the bosses' static flags and HP or by touching HitPt at a piece's position. Results are
 * read from castle Hp, the bosses' statics and World.Gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shots, the bosses' parts and summons, and the chests.</summary>
public class PartTests
{
    public PartTests() => World.Reset();

    [Fact]
    public void AShotHurtsTheCastleOnceByAtkLessDefAndAtLeastOne()
    {
        World.Quiet();
        NPCfashe.ATK = 30;
        NPCfashe shot = World.Bring<NPCfashe>(0, 0);
        World.Wait(1.5f);
        // 30 ATK costing 29 means the castle's Def starts at 1.
        Assert.Equal(1000 - 29, Player.Hp);
        Assert.True(CbBehit.CbifBehit);
        Assert.True(World.Gone(shot));
        // Def level 5 lifts Def to at least 30, so this shot falls to its floor of 1, and the
        // total loss becomes 29 + 1.
        Player.DefJclv = 5;
        World.Bring<NPCfashe>(0, 0);
        World.Wait(1.5f);
        Assert.Equal(1000 - 29 - 1, Player.Hp);
    }

    [Fact]
    public void ABreathHurtsTheCastleOnceASecondUntilItsThreeSecondsAreUpOrTheDragonDies()
    {
        World.Quiet();
        NPCfasheLoop.ATK = 50;
        NPCfasheLoop breath = World.Bring<NPCfasheLoop>(0, 0);
        // Ticks land at about one and two seconds, 49 each (50 ATK less Def 1). By 3.1 seconds the
        // breath has ended after two ticks, not three.
        World.Wait(1.1f);
        Assert.Equal(1000 - 49, Player.Hp);
        World.Wait(2);
        Assert.Equal(1000 - 2 * 49, Player.Hp);
        Assert.True(World.Gone(breath));
        breath = World.Bring<NPCfasheLoop>(0, 0);
        World.Wait(0.1f);
        // The dragon's static Dead flag ends a breath well before its three seconds are up.
        NPCfasheLoop.Dead = true;
        World.Wait(0.04f);
        Assert.True(World.Gone(breath));
    }

    [Fact]
    public void DysnomiasFireballHitsTheCastleWhenSheStrikesAndShakesTheCamera()
    {
        Player.HpJclv = 10;
        World.Battle<NpcDysnomia>();
        // Nothing reaches the castle in the first 15 seconds; the fireball lands within the next
        // half second.
        World.Wait(15);
        Assert.Equal(Player.HpMax, Player.Hp);
        World.Wait(0.5f);
        // The fireball deals 50 + 150 × level less Def: at level 1 with Def 1 that is 199.
        Assert.Equal(Player.HpMax - (50 + 150 * Game.level - Player.Def), Player.Hp);
        Assert.True(ShakeCamera.Zhendong);
        World.Wait(1.1f);
        Assert.False(ShakeCamera.Zhendong);
        Assert.DoesNotContain(Frames.Objects, o => o.GetComponent<DysnomiaFireball>() != null);
    }

    [Fact]
    public void TheCyclopsOpenHandHealsItAndHurtsTheCastleOnlyWhileItIsHeldOut()
    {
        World.Quiet();
        NpcCyclops.HP = 100;
        Cyclops_shou2 hand = World.Bring<Cyclops_shou2>(0, 0);
        // Without BeHit2 the hand ignores the touch: nothing changes and it shows "Invalid!!".
        World.Touch("HitPt", hand.transform.position);
        Assert.Equal((100, 1000), (NpcCyclops.HP, Player.Hp));
        Assert.Equal("Invalid!!", hand.HPxianshi1.GetComponent<TextMesh>().text);
        // With BeHit2 set, a touch heals the Cyclops by PtAttack and costs the castle the full
        // PtAttack, with no Def taken off.
        NpcCyclops.BeHit2 = true;
        World.Touch("HitPt", hand.transform.position);
        Assert.Equal((100 + Player.PtAttack, 1000 - Player.PtAttack), (NpcCyclops.HP, Player.Hp));
        Assert.True(CbBehit.CbifBehit);
    }

    [Fact]
    public void DysnomiasPartsHealHerOrHurtHerAndTurnHerWheel()
    {
        World.Battle<NpcDysnomia>();
        NpcDysnomia.HP = 100;
        // GQ1 and GQ3 heal her by PtAttack, and GQ2 hurts her by the same amount, so HP goes 100,
        // 100 + A, 100, 100 + A, where A is PtAttack. GQ1 sets wheel speed 140 and timer 9; GQ3
        // sets 100 and 10.
        World.Touch("HitPt", World.Get<GQ1>().transform.position);
        Assert.Equal((100 + Player.PtAttack, 140f, 9f), (NpcDysnomia.HP, NpcDysnomia.XZspeed, NpcDysnomia.Hittimer));
        World.Touch("HitPt", World.Get<GQ2>().transform.position);
        Assert.Equal(100, NpcDysnomia.HP);
        World.Touch("HitPt", World.Get<GQ3>().transform.position);
        Assert.Equal((100 + Player.PtAttack, 100f, 10f), (NpcDysnomia.HP, NpcDysnomia.XZspeed, NpcDysnomia.Hittimer));
        NpcDysnomia.Dead = true;
        World.Wait(0.04f);
        Assert.DoesNotContain(Frames.Objects, o => o.GetComponent<GQ1>() != null || o.GetComponent<GQ2>() != null || o.GetComponent<GQ3>() != null);
    }

    [Fact]
    public void TheDarkDragonsWavePowersItUpWhenThreeOrbsGatherUnlessTheyAreShotDown()
    {
        World.Battle<NpcDarkDragon>();
        World.Wait(7.1f);
        DarkDragonGJ[] orbs = Frames.Objects.Select(o => o.GetComponent<DarkDragonGJ>()).Where(c => c != null).ToArray();
        Assert.Equal(5, orbs.Length);
        // A touch lowers only the orb under it, from 18 to 17, and leaves the next orb at 18.
        World.Touch("HitPt", orbs[0].transform.position);
        Assert.Equal((17, 18), (World.Field(orbs[0], "HP"), World.Field(orbs[1], "HP")));
        // Three orbs are brought to 1 HP and shot down, so the wave is not powered up: the castle
        // stays full and no DarkDragonTSGJXS appears.
        foreach (DarkDragonGJ orb in orbs.Take(3))
        {
            World.SetField(orb, "HP", 1);
            World.Touch("HitPt", orb.transform.position);
        }
        World.Wait(11.8f);
        Assert.Equal(Player.HpMax, Player.Hp);
        Assert.DoesNotContain(Frames.Objects, o => o.GetComponent<DarkDragonTSGJXS>() != null);

        // In the next round no orb is touched. The castle then loses a tenth of HpMax plus a
        // strike of 35 + 45 × level less Def: with HpMax 1000, level 1 and Def 1, that is 100 + 79
        // = 179.
        World.Wait(7 + 12 + 1.1f);
        Assert.Equal(Player.HpMax - Player.HpMax / 10 - (35 + 45 * Game.level - Player.Def), Player.Hp);
    }

    [Fact]
    public void ABossMetAgainAfterOneFellMidAttackFightsAsTheFirstDid()
    {
        // Kills the given boss, waits 4.5 seconds and starts a new battle of the same type. The
        // bosses' flags are static, as NpcCyclops.Wait and NpcLordOfDeath.YC show, so each section
        // checks that nothing left set by the fallen boss changes how the new one fights.
        T Again<T>(T first) where T : Component
        {
            World.SetField(first, "HP", 0);
            World.Wait(4.5f);
            return World.Battle<T>();
        }
        Again(World.Battle<NpcDarkDragon>());
        World.Wait(7.1f);
        Assert.Equal(5, Frames.Objects.Count(o => o.GetComponent<DarkDragonGJ>() != null));

        World.Reset();
        Again(World.Battle<NpcNaga>());
        World.Wait(15.1f);
        Assert.Contains(Frames.Objects, o => o.GetComponent<FHZ>() != null);

        World.Reset();
        NpcLordOfDeath lord = World.Battle<NpcLordOfDeath>();
        World.Wait(10.1f);
        // The first Lord is killed 10.1 seconds in; the new one must spend its first second with
        // neither channel nor shield.
        Again(lord);
        World.Wait(1);
        Assert.False(NpcLordOfDeath.YC || NpcLordOfDeath.FYZ, "the Lord of Death waits ten seconds for his channel, unshielded");

        World.Reset();
        NpcCyclops cyclops = World.Battle<NpcCyclops>();
        NpcCyclops.Wait = false;
        // The first Cyclops is forced into its strike (mode 2) and killed during it; the new one,
        // forced into mode 1, must still hold out a hand.
        World.SetField(cyclops, "Mode", 2);
        World.Wait(0.1f);
        cyclops = Again(cyclops);
        NpcCyclops.Wait = false;
        World.SetField(cyclops, "Mode", 1);
        World.Wait(0.1f);
        Assert.True(NpcCyclops.BeHit1 || NpcCyclops.BeHit2, "the Cyclops holds out a hand");

        World.Reset();
        NpcWhiteKnight knight = World.Battle<NpcWhiteKnight>();
        // The first knight is put in mode 1 with ZKing off and then killed; a touch on the new
        // knight must still play BeHit.
        World.SetField(knight, "ZKing", false);
        World.SetField(knight, "Mode", 1);
        World.Wait(0.1f);
        knight = Again(knight);
        World.Touch("HitPt", knight.transform.position);
        World.Wait(0.4f);
        Assert.Equal("BeHit", knight.WhiteKnight.GetComponent<Animator>().state);
    }

    [Fact]
    public void TheWhiteKnightsSwordOrbFiresItsWaveOrBurstsWhenHit()
    {
        World.Quiet();
        NpcWhiteKnight.Hiting1 = NpcWhiteKnight.GJ1 = NpcWhiteKnight.GJ2 = NpcWhiteKnight.GJ3 = true;
        GJfashe.ATK = 100;
        GJ1 orb = World.Bring<GJ1>(-2, 0);
        GJ3 third = World.Bring<GJ3>(2, 0);
        // Left alone, the first and third orbs each fire a wave and vanish within 3.1 seconds,
        // clearing their flags. A second later both waves have cost 100 less Def 1, so 99 each.
        World.Wait(3.1f);
        Assert.True(World.Gone(orb) && World.Gone(third));
        Assert.False(NpcWhiteKnight.GJ1 || NpcWhiteKnight.GJ3);
        World.Wait(1);
        Assert.Equal(1000 - 2 * 99, Player.Hp);

        GJ2 hit = World.Bring<GJ2>(0, 0);
        // A touched orb bursts instead: it goes and clears GJ2, but no wave reaches the castle, so
        // Hp stays at 1000 - 198.
        World.Touch("HitPt", hit.transform.position);
        World.Wait(3);
        Assert.True(World.Gone(hit));
        Assert.False(NpcWhiteKnight.GJ2);
        Assert.Equal(1000 - 2 * 99, Player.Hp);
    }

    [Fact]
    public void AnEggHatchesAPredatorThatStrikesTheCastleWithoutCountingAsTheLevelsMonster()
    {
        World.Quiet();
        Egg egg = World.Bring<Egg>(0, 0);
        World.Wait(0.02f);
        // Setting the static Zhaohuan flag makes the egg hatch into a _Predator within 0.04
        // seconds.
        Egg.Zhaohuan = true;
        World.Wait(0.04f);
        Assert.True(World.Gone(egg));
        _Predator predator = World.Get<_Predator>();
        // Plays up to 1500 frames until the predator's first strike: 3 + 2 × level less Def, which
        // is 4 at level 1 with Def 1.
        for (int i = 0; i < 1500 && Player.Hp == 1000; i++) Frames.Play();
        Assert.Equal(1000 - (3 + 2 * Game.level - Player.Def), Player.Hp);
        predator.HP = 0;
        World.Wait(3.1f);
        Assert.True(World.Gone(predator));
        // The level's monster count still reads 1 after the predator dies, so the predator is not
        // counted as the level's monster.
        Assert.Equal(1, NPC.NPCdead);

        egg = World.Bring<Egg>(0, 0);
        // An egg that has not hatched also goes when the Giant Lizard's Dead flag is set.
        NpcGiantLizard.Dead = true;
        World.Wait(0.04f);
        Assert.True(World.Gone(egg));
    }

    [Fact]
    public void TheNagasBarrierClearsHerWingsWhenBrokenAndHerWormsBlowUp()
    {
        World.Quiet();
        NpcNaga.FY = true;
        FHZ barrier = World.Bring<FHZ>(0, 0);
        World.Wait(0.02f);
        // Barrier HP equal to PtAttack lets one touch break it, and breaking it clears the Naga's
        // FY flag.
        barrier.HP = Player.PtAttack;
        World.Touch("HitPt", barrier.transform.position);
        World.Wait(0.02f);
        Assert.False(NpcNaga.FY);
        Assert.True(World.Gone(barrier));

        _SwampWorm worm = World.Bring<_SwampWorm>(0, -2);
        World.Wait(0.02f);
        // A worm at 0 HP blows up within 1.1 seconds and costs the castle ten times 8 + 4 × level
        // less Def: 10 × 11 = 110 at level 1 with Def 1.
        worm.HP = 0;
        World.Wait(1.1f);
        Assert.True(World.Gone(worm));
        Assert.Equal(1000 - 10 * (8 + 4 * Game.level - Player.Def), Player.Hp);
        Assert.Equal(1, NPC.NPCdead);
    }

    [Fact]
    public void ABossThatFallsJustBeforeItsSummonSummonsNothingWhileItDies()
    {
        World.Battle<NpcNaga>();
        // Killed 4.5 seconds in, the Naga must bring no worm in the next 0.6 seconds; Polymnia,
        // killed at 3.5 seconds, must bring no snowball starter.
        World.Wait(4.5f);
        World.SetField(World.Get<NpcNaga>(), "HP", 0);
        World.Wait(0.6f);
        Assert.DoesNotContain(Frames.Objects, o => o.GetComponent<_SwampWorm>() != null);
        World.Reset();
        World.Battle<NpcPolymnia>();
        World.Wait(3.5f);
        World.SetField(World.Get<NpcPolymnia>(), "HP", 0);
        World.Wait(0.6f);
        Assert.DoesNotContain(Frames.Objects, o => o.GetComponent<SBstart>() != null);
    }

    [Fact]
    public void TheDragonsClimbForThreeSecondsAfterTheirBreath()
    {
        void Climbs<T>() where T : Component
        {
            World.Reset();
            T dragon = World.Battle<T>();
            // Plays up to 5000 frames until a breath appears. Three seconds after it, the dragon
            // must rise more than 2 over the next 2.5 seconds.
            for (int i = 0; i < 5000 && !Frames.Objects.Any(o => o.GetComponent<NPCfasheLoop>() != null); i++) Frames.Play();
            World.Wait(3.1f);
            float y = dragon.transform.position.y;
            World.Wait(2.5f);
            Assert.True(dragon.transform.position.y > y + 2, typeof(T).Name + " still climbs");
        }
        Climbs<NpcFlameDragon>();
        Climbs<NpcBoneDrake>();
    }

    [Fact]
    public void PolymniasSnowballRollsOutAndHitsTheCastle()
    {
        World.Quiet();
        SBstart start = World.Bring<SBstart>(0, 0);
        World.Wait(0.44f);
        Assert.True(World.Gone(start));
        Snowball ball = World.Get<Snowball>();
        // Plays up to 1000 frames until the ball reaches the castle. The hit costs 30 + 30 × level
        // less Def, 59 at level 1 with Def 1, and removes the ball.
        for (int i = 0; i < 1000 && Player.Hp == 1000; i++) Frames.Play();
        Assert.Equal(1000 - (30 + 30 * Game.level - Player.Def), Player.Hp);
        Assert.True(World.Gone(ball));
    }

    [Fact]
    public void TheLordOfDeathsOrbsDecideHisShieldByWhichOneFallsFirst()
    {
        Player.HpJclv = 20;
        NpcLordOfDeath lord = World.Battle<NpcLordOfDeath>();
        // His channel, the big orb in the first of the four slots, then shot down first.
        Channel(lord, 1);
        _Q2 big = World.Get<_Q2>();
        // Slot 1 is the first entry of Qwz, so slots count from 1.
        Assert.Equal(lord.Qwz[0].transform.position, big.transform.position);
        // _Q2.HP is static; setting it to PtAttack lets one touch destroy the big orb.
        _Q2.HP = Player.PtAttack;
        World.Touch("HitPt", big.transform.position);
        World.Wait(0.04f);
        // With the big orb down first, channel, shield and orb flag all end, the shield effect
        // plays FYZoff, and every orb is removed.
        Assert.Equal((false, false, false), (NpcLordOfDeath.FYZ, NpcLordOfDeath.YC, NpcLordOfDeath.HaveQ));
        Assert.Equal("FYZoff", lord.FYZtx.state);
        Assert.DoesNotContain(Frames.Objects, o => o.GetComponent<_Q1>() != null || o.GetComponent<_Q2>() != null);

        // The next channel, the big orb in the second slot, and a small orb shot down first.
        Channel(lord, 2);
        _Q1 small = World.Get<_Q1>();
        _Q1.HP = Player.PtAttack;
        World.Touch("HitPt", small.transform.position);
        World.Wait(0.04f);
        // With a small orb down first, the shield rises (FYZ true, effect FYZ) while the channel
        // and the orb flag end.
        Assert.Equal((true, false, false), (NpcLordOfDeath.FYZ, NpcLordOfDeath.YC, NpcLordOfDeath.HaveQ));
        Assert.Equal("FYZ", lord.FYZtx.state);
        Assert.True(World.Gone(small));
    }

    /// <summary>Plays until the Lord's channel starts, with the roll that picks the big orb's slot.</summary>
    static void Channel(NpcLordOfDeath lord, int slot)
    {
        // Q2slot is written again before every frame, so the wanted slot is in place on whichever
        // frame starts the channel. The loop ends only once YC is true.
        while (!NpcLordOfDeath.YC)
        {
            World.SetField(lord, "Q2slot", slot);
            Frames.Play();
        }
        World.Wait(0.02f);
    }

    [Fact]
    public void AShieldedGeminiHitHealsItsTwin()
    {
        NpcGemini1 first = World.Battle<NpcGemini1>();
        // By 5.1 seconds the first twin is shielded, so a touch on it leaves its own HP and heals
        // its twin by PtAttack.
        World.Wait(5.1f);
        int own = NpcGemini1.HP, twin = NpcGemini2.HP;
        World.Touch("HitPt", first.transform.position);
        Assert.Equal((own, twin + Player.PtAttack), (NpcGemini1.HP, NpcGemini2.HP));
    }

    [Fact]
    public void ATouchAfterTheFirstTwinFallsLandsOnTheSecondAndThePairPaysOnce()
    {
        World.Battle<NpcGemini1>();
        int level = Game.level;
        // With the first twin at 0 and the second at exactly PtAttack, the touch below passes a
        // null position, yet going by the assertions it lands on the second twin and kills the
        // pair.
        NpcGemini1.HP = 0;
        World.Wait(0.1f);
        NpcGemini2.HP = Player.PtAttack;
        Program.Touch("HitPt", null);
        World.Wait(3.2f);
        // The pair pays once and advances one level, and a single NpcGiantLizard replaces both
        // twins.
        Assert.True(Game.Gold > 0);
        Assert.Equal(level + 1, Game.level);
        Assert.Single(Frames.Objects, o => o.GetComponent<NpcGiantLizard>() != null);
        Assert.DoesNotContain(Frames.Objects, o => o.GetComponent<NpcGemini1>() != null || o.GetComponent<NpcGemini2>() != null);
    }

    [Fact]
    public void TheLordOfDeathStartsAtAHundredPlusEightyTimesTheLevelSquared()
    {
        Game.level = 2;
        World.Quiet();
        // At level 2: 100 + 80 × 2² = 100 + 320 = 420.
        NpcLordOfDeath lord = World.Bring<NpcLordOfDeath>(0, 3);
        World.Wait(0.02f);
        Assert.Equal(420, lord.HP);
    }

    [Theory]
    [InlineData(typeof(NpcChest))]
    [InlineData(typeof(NpcSilverChest))]
    [InlineData(typeof(NpcGoldenChest))]
    [InlineData(typeof(NpcDiamondChest))]
    public void AChestPaysThreeSecondsAfterItOpensAndAnUnopenedOneIsGoneAfterThirtySeconds(System.Type chest)
    {
        World.Quiet();
        // The spawner holds only this chest, and with NPCdead at 0 a chest is on the field within
        // 0.04 seconds. Each later chest appears the same way once the one before has gone.
        World.Get<NPC>().Npc = new[] { Frames.MakePrefabs(() => Scenes.Monster(chest)) };
        NPC.NPCdead = 0;
        World.Wait(0.04f);
        Component c = Frames.Objects.Select(o => o.GetComponent(chest)).First(x => x != null);
        // HP 1 lets one touch open it; the pay comes between 2.8 and 3.1 seconds later, and the
        // chest goes with it.
        World.SetField(c, "HP", 1);
        World.Touch("HitPt", c.transform.position);
        World.Wait(2.8f);
        Assert.Equal((0, 0), (Game.Gold, Game.Diamonds));
        World.Wait(0.3f);
        Assert.True(Game.Gold + Game.Diamonds > 0);
        Assert.True(World.Gone(c));

        World.Wait(0.04f);
        c = Frames.Objects.Select(o => o.GetComponent(chest)).First(x => x != null);
        int level = Game.level;
        // An unopened chest is still there at 29.8 seconds and gone by 30, and its leaving also
        // advances the level.
        World.Wait(29.8f);
        Assert.False(World.Gone(c));
        World.Wait(0.2f);
        Assert.True(World.Gone(c));
        Assert.Equal(level + 1, Game.level);

        World.Wait(0.04f);
        c = Frames.Objects.Select(o => o.GetComponent(chest)).First(x => x != null);
        int paid = Game.Gold + Game.Diamonds;
        // Opened at 28.5 seconds, this chest pays once the 30-second mark is past, so opening it
        // stops the timeout; the level rises once more, to level + 2.
        World.Wait(28.5f);
        World.SetField(c, "HP", 1);
        World.Touch("HitPt", c.transform.position);
        World.Wait(3.1f);
        Assert.True(Game.Gold + Game.Diamonds > paid, "a chest opened near the end of its thirty seconds still pays");
        Assert.Equal(level + 2, Game.level);
    }
}
