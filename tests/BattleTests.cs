/*
 * Tests the battle scene from start to finish. Each test sets static game state on Game, Player
 * and NPC, loads "playing", and moves time on with World.Wait or single Frames.Play steps. It then
 * checks those statics, the values saved in PlayerPrefs and the components of named scene objects.
 * Values set before World.Load are still in force once the scene starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this reset runs before every test and static
    /// state set by one test never reaches the next.
    /// </summary>
    public BattleTests() => World.Reset();

    [Fact]
    public void KillingTheLevelsMonsterBringsTheNextLevelAndSavesIt()
    {
        World.Load("playing");
        Assert.Equal(1, Game.level);
        Assert.Equal(1, NPC.NPCdead);
        // Zeroing the monster's HP is enough to kill it. After the 3.1 seconds, the level has
        // advanced and been saved, the award monster is gone, and the next level's NpcAzazel
        // already stands between height 2.5 and the lane.
        World.Get<NpcAward>().HP = 0;
        World.Wait(3.1f);
        Assert.Equal(2, Game.level);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.InRange(World.Get<NpcAzazel>().transform.position.y, 2.5f, Scenes.Lane.y);
        Assert.DoesNotContain(Frames.Objects, o => o.GetComponent<NpcAward>() != null);
    }

    [Fact]
    public void CastleStatsFollowTheUpgradeLevelsAndTheDamageComesOffHp()
    {
        Player.HpJclv = 2;
        Player.HpZclv = 3;
        Player.PtJclv = 2;
        Player.PtZclv = 5;
        World.Load("playing");
        Assert.Equal(2340, Player.HpMax);
        Assert.Equal(2340, Player.Hp);
        Assert.Equal(16, Player.PtAttack);
        // HpDown is a pending change: the next frame adds it to Hp and resets it to 0, so -40
        // takes 2340 to 2300.
        Player.HpDown -= 40;
        World.Wait(0.02f);
        Assert.Equal(2300, Player.Hp);
        Assert.Equal(0, Player.HpDown);
        // A -5000 change overshoots the 2300 left, so Hp stops at 0 instead of going negative, and
        // the game is over.
        Player.HpDown -= 5000;
        World.Wait(0.02f);
        Assert.Equal(0, Player.Hp);
        Assert.True(Player.gameover);
    }

    [Fact]
    public void AMonsterWeakerThanTheCastlesDefenceStillTakesOneAStrike()
    {
        // With Def level 10 the castle's Def is above the first monster's attack, so each strike
        // falls to its floor of 1.
        Player.DefJclv = 10;
        World.Load("playing");
        // Plays up to 1500 frames until the first strike lands; if none lands, the loop stops
        // there and the assertion below fails instead of hanging.
        for (int i = 0; i < 1500 && Player.Hp == Player.HpMax; i++) Frames.Play();
        Assert.Equal(Player.HpMax - 1, Player.Hp);
    }

    [Fact]
    public void TheCastleShowsHitsAndHeavyBlowsShakeTheCamera()
    {
        World.Load("playing");
        GameObject camera = World.Find("ShakeCamera");
        // Setting the two static flags makes the next frame show a hit and shake the camera;
        // clearing them must bring back Idle and a camera at exactly x 0, y 0.
        CbBehit.CbifBehit = true;
        ShakeCamera.Zhendong = true;
        World.Wait(0.02f);
        Assert.Equal("BeHit", World.Find("Chengbao").GetComponent<Animator>().state);
        Assert.True(camera.transform.position.x != 0 || camera.transform.position.y != 0);
        CbBehit.CbifBehit = false;
        ShakeCamera.Zhendong = false;
        World.Wait(0.02f);
        Assert.Equal("Idle", World.Find("Chengbao").GetComponent<Animator>().state);
        Assert.Equal((0f, 0f), (camera.transform.position.x, camera.transform.position.y));
    }

    [Fact]
    public void TheHudFollowsTheGame()
    {
        World.Load("playing");
        Game.Gold = 1234;
        Game.Diamonds = 56;
        // 0.75 is 750 left of a 1000 HpMax after the 250 loss, and 0.25 is an Mp of 25 out of 100.
        Player.HpDown = -250;
        Player.Mp = 25;
        World.Wait(0.04f);
        Assert.Equal("1234", World.Find("UIGold").GetComponent<UILabel>().text);
        Assert.Equal("56", World.Find("UIDiamond").GetComponent<UILabel>().text);
        Assert.Equal(0.75f, World.Find("UIHP").GetComponent<UIScrollBar>().barSize);
        Assert.Equal(0.25f, World.Find("UIMP").GetComponent<UIScrollBar>().barSize);
    }

    [Fact]
    public void GameOverShowsTheTauntSavesTheRecordAndRestartGoesToTheStartScreen()
    {
        Game.level = 12;
        World.Load("playing");
        // A change of minus HpMax empties a full castle, whatever its upgrades.
        Player.HpDown = -Player.HpMax;
        World.Wait(0.04f);
        Assert.True(Player.gameover);
        Assert.Equal(0f, World.Find("UIGameover").transform.position.x);
        // Level 12 lies in the 10 to 19 band, so it gets the same taunt as level 10 in the theory
        // below.
        Assert.Equal("再坚持一阵啊！", World.Label("UIGameover.DeadSay"));
        Assert.Equal(12, PlayerPrefs.GetInt("maxlevel"));
        Assert.Equal(Game.NpcName, PlayerPrefs.GetString("maxDeadbyNpcName"));
        // Once the game is over, the monster count falling to 0 must not bring the next level.
        NPC.NPCdead = 0;
        World.Wait(0.1f);
        Assert.Equal(12, Game.level);

        // The stub's ad is ready only between a load and a show. Restart either shows a ready ad
        // or loads one, and either way the readiness flips.
        admob.Admob ad = admob.Admob.Instance();
        bool shown = ad.isInterstitialReady();
        World.Click("UIButtonRestart");
        Assert.NotEqual(shown, ad.isInterstitialReady());
        World.Wait(0.1f);
        // Soon after restart the sound is at 0. The scene stays "playing" until about 3.1 seconds
        // have passed and then becomes the start screen, which shows level 12 and the monster that
        // ended the run.
        Assert.Equal(0f, AudioListener.volume);
        World.Wait(2.8f);
        Assert.Equal("playing", Application.loadedLevelName);
        World.Wait(0.2f);
        Assert.Equal("start", Application.loadedLevelName);
        Assert.Equal("当前进度：00-12  " + PlayerPrefs.GetString("DeadbyNpcName"), World.Label("UIGamestart.dangqianlevel"));
    }

    [Fact]
    public void TheRecordIsSavedOnlyWhenItIsBeaten()
    {
        // Level 3 does not beat the stored 7, so the record and its monster keep their old values,
        // while the run's own level and killer are still saved.
        Game.level = 3;
        Game.maxlevel = 7;
        Game.maxDeadbyNpcName = "蝎子";
        World.Load("playing");
        Player.HpDown = -Player.HpMax;
        World.Wait(0.04f);
        Assert.Equal(7, PlayerPrefs.GetInt("maxlevel"));
        Assert.Equal("蝎子", PlayerPrefs.GetString("maxDeadbyNpcName"));
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Equal(Game.NpcName, PlayerPrefs.GetString("DeadbyNpcName"));
    }

    [Theory]
    [InlineData(9, "年轻的勇士啊！")]
    [InlineData(10, "再坚持一阵啊！")]
    [InlineData(2009, "全力以赴的决斗！")]
    public void TheTauntFollowsTheBandOfTenLevels(int level, string taunt)
    {
        // Levels 9 and 10 lie on either side of a band edge; 2009 checks a level far above both.
        // One frame is enough for NPCsay.Say to hold the taunt.
        Game.level = level;
        World.Load("playing");
        World.Wait(0.02f);
        Assert.Equal(taunt, NPCsay.Say);
    }
}
