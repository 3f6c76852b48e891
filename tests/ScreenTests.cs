/*
 * Drives the scene flow through World: each test loads a scene, plays frames with Wait, and checks
 * Application.loadedLevelName just under and just over each delay. PlayerPrefs keys and Game
 * statics set before Load decide what the start screen shows and where its click leads.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test begins from World.Reset's restored
    /// statics and cleared saves.
    /// </summary>
    public ScreenTests() => World.Reset();

    [Fact]
    public void LoadingLoadsStartAfterOneSecond()
    {
        World.Load("loading");
        World.Wait(0.9f);
        Assert.Equal("loading", Application.loadedLevelName);
        World.Wait(0.2f);
        Assert.Equal("start", Application.loadedLevelName);
    }

    [Fact]
    public void StartScreenShowsTheRecordAndAClickGoesToTheStoryOnANewGame()
    {
        // 305 is shown as 03-05: the saved number is split into two two-digit groups.
        PlayerPrefs.SetInt("maxlevel", 305);
        PlayerPrefs.SetString("maxDeadbyNpcName", "蝎子");
        World.Load("start");
        Assert.Equal("最高纪录：03-05  蝎子", World.Label("UIGamestart.zuigaolevel"));
        Assert.Equal("【 开 始 】", World.Label("UIGamestart.dangqianlevel"));
        // With no saved level the click leads to the story, loaded between 2.9 and 3.1 seconds
        // later.
        World.Click("UIGamestart");
        World.Wait(2.9f);
        Assert.Equal("start", Application.loadedLevelName);
        World.Wait(0.2f);
        Assert.Equal("say", Application.loadedLevelName);
    }

    [Fact]
    public void StartScreenShowsTheProgressAndResumesTheBattleAboveLevelOne()
    {
        // A saved level of 2 is above one, so the click resumes the battle instead, and 2 shows as
        // 00-02.
        PlayerPrefs.SetInt("level", 2);
        PlayerPrefs.SetString("DeadbyNpcName", "蝎子");
        World.Load("start");
        Assert.Equal("当前进度：00-02  蝎子", World.Label("UIGamestart.dangqianlevel"));
        World.Click("UIGamestart");
        World.Wait(3.1f);
        Assert.Equal("playing", Application.loadedLevelName);
        Assert.Equal(2, Game.level);
    }

    [Fact]
    public void StoryShowsItsLinesThenLoadsTheBattle()
    {
        World.Load("say");
        World.Wait(3.1f);
        Assert.Equal("天神与恶魔的战争开始", World.Label("startSay.Say"));
        // 3.1 plus 20.7 puts the battle load between 23.8 and 24.1 seconds after the story starts.
        World.Wait(20.7f);
        Assert.Equal("say", Application.loadedLevelName);
        World.Wait(0.3f);
        Assert.Equal("playing", Application.loadedLevelName);
    }

    [Fact]
    public void ATapOnTheStoryLoadsTheBattleThreeSecondsLater()
    {
        World.Load("say");
        World.Click("startSay");
        World.Wait(2.9f);
        Assert.Equal("say", Application.loadedLevelName);
        World.Wait(0.2f);
        Assert.Equal("playing", Application.loadedLevelName);
    }

    [Fact]
    public void BeatingTheLastBossPaysThenPlaysTheEndingThenTheStartScreen()
    {
        Game.level = Scenes.Monsters.Length; // the twins share a prefab, so the knight comes last at this level
        World.Load("playing");
        NpcWhiteKnight knight = World.Get<NpcWhiteKnight>();
        knight.HP = 0;
        World.Wait(3.1f);
        Assert.True(Player.Pass);
        Assert.Equal("playing", Application.loadedLevelName);
        // The reward lands within 3.1 seconds while the battle is still loaded, with gold at 3888
        // per level.
        Assert.Equal((2000, 3888 * Game.level), (Game.Diamonds, Game.Gold));
        World.Wait(0.5f);
        Assert.Equal("pass", Application.loadedLevelName);
        // The ending runs until between 93.4 and 93.7 seconds after the knight's HP was set to
        // zero.
        World.Wait(89.8f);
        Assert.Equal("pass", Application.loadedLevelName);
        World.Wait(0.3f);
        Assert.Equal("start", Application.loadedLevelName);
    }
}
