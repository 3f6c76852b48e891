/*
 * Checks the shop and castle panels in the battle scene: opening pauses time and slides a panel to
 * x 0, and closing resumes time and slides it back to x -10. Each upgrade button takes its price
 * in gold or diamonds and raises one Player level field. Tests set Game and Player statics, wait a
 * frame or two so the panels refresh their labels and button states, then read them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AnimationOrTween;
using UnityEngine;
using Xunit;

public class ShopTests
{
    public ShopTests() => World.Reset();

    [Fact]
    public void TheShopOpensAndPausesSwitchesTabsAndCloses()
    {
        World.Load("playing");
        UIShop shop = World.Get<UIShop>();
        World.Click("UIShop");
        World.Wait(0.1f);
        // The pause falls between 0.1 and 0.22 seconds after the click, not at once.
        Assert.Equal(1f, Time.timeScale);
        World.Wait(0.12f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, shop.Shop.transform.position.x);
        World.Wait(1);
        // Frames keep playing at timeScale 0, so the fade still reaches full alpha.
        Assert.Equal(1f, shop.Shop.GetComponent<TweenAlpha>().value);

        World.Click("UIShopToggleJcts");
        Assert.Equal((Direction.Forward, Direction.Forward, Direction.Reverse), Tabs(shop));
        World.Click("UIShopToggleGmzs");
        Assert.Equal((Direction.Forward, Direction.Reverse, Direction.Forward), Tabs(shop));
        World.Click("UIShopToggleZcts");
        Assert.Equal((Direction.Reverse, Direction.Reverse, Direction.Reverse), Tabs(shop));

        World.Click("UIClose.Shop");
        // Closing resumes time at once, but the panel slides off over the next 0.22 seconds.
        Assert.Equal(1f, Time.timeScale);
        World.Wait(0.22f);
        Assert.Equal(-10f, shop.Shop.transform.position.x);
    }

    [Fact]
    public void ATouchWhileTheShopHasPausedTheGameTakesNoHp()
    {
        World.Load("playing");
        NpcAward monster = World.Get<NpcAward>();
        World.Click("UIShop");
        World.Wait(0.22f);
        int hp = monster.HP;
        // Reset makes every roll a hit, so HP left unchanged is put down to the paused game.
        World.Touch("HitPt", monster.transform.position);
        Assert.Equal(hp, monster.HP);
    }

    /// <summary>
    /// Tuple order is Zcts, Jcts, Gmzs, which differs from the order the tabs are clicked above.
    /// </summary>
    static (Direction, Direction, Direction) Tabs(UIShop shop) =>
        (shop.Shop_Zcts.GetComponent<TweenPosition>().direction, shop.Shop_Jcts.GetComponent<TweenPosition>().direction,
            shop.Shop_Gmzs.GetComponent<TweenPosition>().direction);

    [Fact]
    public void AnAffordableUpgradeIsEnabledAndAClickBuysOneLevel()
    {
        World.Load("playing");
        Game.Diamonds = 10;
        // A short wait lets the shop refresh its price label and enabled state from the new
        // balance.
        World.Wait(0.02f);
        Assert.Equal("10钻", World.Label("UIShopBtPTJcts.Price"));
        Assert.True(World.Find("UIShopBtPTJcts").GetComponent<UIButton>().isEnabled);
        World.Click("UIShopBtPTJcts");
        Assert.Equal(0, Game.Diamonds);
        Assert.Equal(1, Player.PtJclv);
        World.Wait(0.02f);
        Assert.Equal("ATK：5", World.Label("UIShopBtPTJcts.Before"));
        Assert.Equal(5, Player.PtAttack);
        Assert.False(World.Find("UIShopBtPTJcts").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void AnUpgradeThatCannotBePaidOrIsAtLevelOneHundredBuysNothing()
    {
        World.Load("playing");
        Game.Gold = 99;
        World.Wait(0.02f);
        Assert.False(World.Find("UIShopBtPTZcts").GetComponent<UIButton>().isEnabled);
        // SendMessage skips World.Click's enabled check, so this shows OnClick itself refuses when
        // 99 gold is short of the price.
        World.Find("UIShopBtPTZcts").SendMessage("OnClick");
        Assert.Equal((99, 0), (Game.Gold, Player.PtZclv));

        // Level 100 is the cap: even a million diamonds leaves the button disabled with the cap
        // label.
        Player.HpJclv = 100;
        Game.Diamonds = 1000000;
        World.Wait(0.02f);
        Assert.Equal("等级上限", World.Label("UIShopBtHPJcts.Price"));
        Assert.False(World.Find("UIShopBtHPJcts").GetComponent<UIButton>().isEnabled);
    }

    /// <summary>
    /// Yields one case per UIShopBt type; each expects a scene object of that same name with Price,
    /// Before and After labels.
    /// </summary>
    public static IEnumerable<object[]> Buttons =>
        typeof(UIShop).Assembly.GetTypes().Where(t => t.Name.StartsWith("UIShopBt")).Select(t => new object[] { t.Name });

    /// <summary>Each button's After preview is the stat that Player computes once the level is bought.</summary>
    [Theory]
    [MemberData(nameof(Buttons))]
    public void EachUpgradeSpendsItsPriceAndRaisesItsStatAsPreviewed(string button)
    {
        // Every level field starts at 2 before Load, so each button starts from the same level.
        foreach (FieldInfo f in typeof(Player).GetFields().Where(f => f.Name.EndsWith("clv"))) f.SetValue(null, 2);
        World.Load("playing");
        // Both balances start at 100000, so 200000 minus what remains is the price paid; a price
        // of 30金 leaves 99970 gold, spent 30, rebuilt as 30金.
        Game.Gold = Game.Diamonds = 100000;
        World.Wait(0.02f);
        string price = World.Label(button + ".Price");
        string after = World.Label(button + ".After");
        int levels = typeof(Player).GetFields().Where(f => f.Name.EndsWith("clv")).Sum(f => (int)f.GetValue(null));
        World.Click(button);
        World.Wait(0.02f);
        // The sum of all level fields rises by exactly one, so one level was bought in total.
        Assert.Equal(levels + 1, typeof(Player).GetFields().Where(f => f.Name.EndsWith("clv")).Sum(f => (int)f.GetValue(null)));
        int spent = 200000 - Game.Gold - Game.Diamonds;
        Assert.Equal(price, spent + (price.EndsWith("金") ? "金" : "钻"));
        Assert.EndsWith("：" + after, World.Label(button + ".Before"));
    }

    [Fact]
    public void TheCastlePanelShowsTheHealAndPausesUntilClosed()
    {
        World.Load("playing");
        // A HpDown of -50 shows 950 of 1000 and heals 50; at -450 the heal shows 100, not 450.
        Player.HpDown = -50;
        World.Wait(0.04f);
        Assert.Equal(("950", "1000", "50"), (World.Label("UIChengbao.HPnow"), World.Label("UIChengbao.HPmax"), World.Label("UIChengbao.HPup")));
        Player.HpDown = -450;
        World.Wait(0.04f);
        Assert.Equal("100", World.Label("UIChengbao.HPup"));
        World.Click("UIChengbao");
        World.Wait(0.22f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, World.Get<UIChengbao>().Chengbao.transform.position.x);
        World.Click("UIClose.Chengbao");
        Assert.Equal(1f, Time.timeScale);
        World.Wait(0.22f);
        Assert.Equal(-10f, World.Get<UIChengbao>().Chengbao.transform.position.x);
    }
}
