using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The prize wheel, the daily present, the customize lists and the sound button, run from the
/// start. A new save's wheel is Roulette_1111: 0 Ball, 1 SpecialObjetive, 2 Ball, 3 StarsX200,
/// 4 Objetive, 5 SpecialBall.
/// </summary>
public class RouletteTests : GameTest
{
    /// <summary>
    /// The line of <c>show</c> that starts so, e.g. "open panels:" or "disabled buttons:".
    /// </summary>
    private string Shown(string start)
    {
        return Run("show").Split('\n').First(l => l.StartsWith(start)).Trim();
    }

    /// <summary>
    /// The wheel put up last (the one it replaces goes at the frame's end).
    /// </summary>
    private static string Wheel()
    {
        return GameObject.FindGameObjectsWithTag("RouletteItem").Last().name;
    }

    /// <summary>
    /// N segments pass the pointer, then frames run until the wheel stops.
    /// </summary>
    private void Stop(int segments)
    {
        Run("segment " + segments);
        while (UnityEngine.Object.FindObjectOfType<RouletteController>().Spinning)
        {
            Run("wait 0.017");
        }
    }

    private void Spin(int segments)
    {
        Run("click OnClickSpin");
        Stop(segments);
    }

    private static string[] Pictures(string list)
    {
        return GameObject.Find(list).GetComponentsInChildren<Button>().Select(b => b.GetComponentsInChildren<Image>()[1].sprite.name).OrderBy(p => p).ToArray();
    }

    [Fact]
    public void RouletteSpinWinsABall()
    {
        Start();
        Run("click OnClikRoulette");
        Assert.Equal("open panels: RoulettePanel", Shown("open panels:"));
        Assert.Equal("Roulette_1111", Wheel());
        Assert.True(GameController.Instance.CurrentGameMode.CurrentObjetive.GetComponent<ObjetiveController>().Pause);

        Run("click OnClickSpin");
        Assert.Equal(0, GameData.Instance.Stars);
        Assert.Equal("disabled buttons: OnClickMenu OnClickBack OnClickBuyStars", Shown("disabled buttons:"));
        Stop(2);
        var ball = GameData.Instance.CurrentBall.ImageBall.name;
        Assert.Matches("^Ball_[1-9]", ball);
        Assert.Equal(2, GameData.Instance.GetMyBalls.Count);
        Assert.Equal(ball, GameObject.Find("NewItem").GetComponent<Image>().sprite.name);
        Assert.Contains(ball, Pictures("CustomizeBallList"));
        Assert.Equal("disabled buttons:", Shown("disabled buttons:"));
        Run("wait 1");
        Assert.Equal("open panels: RoulettePanel", Shown("open panels:"));
        Run("wait 0.1");
        Assert.Equal("open panels:", Shown("open panels:"));
    }

    [Fact]
    public void PresentGivesFiftyStars()
    {
        Start();
        Run("click OnClikRoulette", "click OnClickPresent", "wait 1.2");
        Assert.Equal(100, GameData.Instance.Stars);
        Run("wait 0.1");
        Assert.Equal(150, GameData.Instance.Stars);
        Assert.Contains("OnClickPresent", Shown("disabled buttons:"));
        Assert.True((DateTime.Now - GameData.Instance.LastPresentDate).TotalMinutes < 1);
    }

    /// <summary>
    /// 2 balls make one row of three, 5 targets two.
    /// </summary>
    [Fact]
    public void CustomizePicksAnOwnedBall()
    {
        Start();
        GameData.Instance.GetAvailableBall(4);
        for (var i = 0; i < 4; i++)
        {
            GameData.Instance.GetAvailableObjetive(0);
        }
        Start();
        Run("click OnClickMenu", "click OnClickCustomize");
        Assert.Equal("open panels: CustomizePanel", Shown("open panels:"));
        Assert.Equal(230, GameObject.Find("CustomizeBallList").GetComponent<RectTransform>().sizeDelta.y);
        Assert.Equal(460, GameObject.Find("CustomizeObjetiveList").GetComponent<RectTransform>().sizeDelta.y);
        Run("click OnClickBack");
        Assert.Equal("open panels: MenuPanel", Shown("open panels:"));

        Run("click OnClickCustomize", "item ball 5", "wait 0.1");
        Assert.Equal(5, GameData.Instance.CurrentBall.Number);
        Assert.Equal("open panels:", Shown("open panels:"));
        var shadows = GameObject.Find("CustomizeBallList").GetComponentsInChildren<Button>().Select(b => b.GetComponentsInChildren<Image>())
            .Select(i => i[1].sprite.name + " " + i[2].transform.localScale.x).OrderBy(t => t);
        Assert.Equal(new[] { "Ball_0 0", "Ball_5 1" }, shadows);
        Assert.Equal(new[] { "Ball_5" }, GameObject.FindGameObjectsWithTag("Player").Select(b => b.name).Distinct());
    }

    [Fact]
    public void SoundButtonMutesAndUnmutes()
    {
        Start();
        Run("click OnClickSetSound");
        Assert.Equal(0, AudioListener.volume);
        Assert.EndsWith("sound button Button_37_1", Shown("stars"));
        Start();
        Assert.True(GameData.Instance.IsMute);
        Assert.Equal(0, AudioListener.volume);
        Assert.EndsWith("sound button Button_37_1", Shown("stars"));

        Run("click OnClickSetSound");
        Assert.Equal(1, AudioListener.volume);
        Assert.EndsWith("sound button Button_37", Shown("stars"));
    }

    /// <summary>
    /// Segments 1, 4 and 5 of Roulette_1111 (each visit puts the pointer back on 0).
    /// </summary>
    [Fact]
    public void EachSegmentGivesItsPrize()
    {
        Start();
        GameData.Instance.Stars = 1000;
        Run("click OnClikRoulette");
        Spin(1);
        Assert.StartsWith("SObjetive_", GameData.Instance.CurrentObjetive.ImageObjetive.name);
        Run("wait 1.2", "click OnClikRoulette");
        Spin(4);
        Assert.Matches("^Objetive_[1-9]", GameData.Instance.CurrentObjetive.ImageObjetive.name);
        Run("wait 1.2", "click OnClikRoulette");
        Spin(5);
        Assert.StartsWith("SBall_", GameData.Instance.CurrentBall.ImageBall.name);
    }

    /// <summary>
    /// 200 stars 3 game seconds after the stop and the wheel stays open; the pointer stays on
    /// segment 3, so 6 more come back to it; the third star prize shows an interstitial.
    /// </summary>
    [Fact]
    public void StarPrizeKeepsTheWheelOpen()
    {
        Start();
        GameData.Instance.Stars = 300;
        Run("click OnClikRoulette");
        Spin(3);
        Run("wait 1");
        Assert.Equal(200, GameData.Instance.Stars);
        Run("wait 0.1");
        Assert.Equal(400, GameData.Instance.Stars);
        Assert.Equal("open panels: RoulettePanel", Shown("open panels:"));
        Assert.True(GameObject.Find("SpinButton").GetComponent<Animator>().GetBool("Appear"));

        Spin(6);
        Run("wait 1.1");
        Assert.Equal(0, Count(Printed, "[ads] interstitial shown"));
        Spin(6);
        Run("wait 1.1");
        Assert.Equal(1, Count(Printed, "[ads] interstitial shown"));
    }

    /// <summary>
    /// Only balls and targets left: Roulette_1010 of 4 segments (4 wraps to 0, Objetive);
    /// nothing left: Roulette_0000 and the spin button hidden.
    /// </summary>
    [Fact]
    public void WheelFollowsWhatIsLeft()
    {
        Start();
        var data = GameData.Instance;
        for (var i = data.GetAvailableSpecialBalls.Count; i > 0; i--) data.GetAvailableSpecialBall(0);
        for (var i = data.GetAvailableSpecialObjetives.Count; i > 0; i--) data.GetAvailableSpecialObjetive(0);
        Run("click OnClikRoulette");
        Assert.Equal("Roulette_1010", Wheel());
        Spin(4);
        Assert.Matches("^Objetive_[1-9]", data.CurrentObjetive.ImageObjetive.name);

        for (var i = data.GetAvailableBalls.Count; i > 0; i--) data.GetAvailableBall(0);
        for (var i = data.GetAvailableObjetives.Count; i > 0; i--) data.GetAvailableObjetive(0);
        Run("wait 1.2", "click OnClikRoulette");
        Assert.Equal("Roulette_0000", Wheel());
        Assert.False(GameObject.Find("SpinButton").GetComponent<Animator>().GetBool("Appear"));
    }

    /// <summary>
    /// The menu button closes whatever is open; Customize and Buy Stars reopen the panel they
    /// came from; too few stars open Buy Stars; a spin is ignored while the wheel turns.
    /// </summary>
    [Fact]
    public void PanelsOpenAndCloseInTurn()
    {
        Start();
        Run("click OnClickMenu");
        Assert.Equal("open panels: MenuPanel", Shown("open panels:"));
        Run("click OnClickMenu");
        Assert.Equal("open panels:", Shown("open panels:"));
        foreach (var panel in new[] { "OnClikRoulette", "OnClickCustomize" })
        {
            Run("click " + panel, "click OnClickMenu");
            Assert.Equal("open panels:", Shown("open panels:"));
        }

        Run("click OnClikRoulette", "click OnClickCustomize", "click OnClickBack");
        Assert.Equal("open panels: RoulettePanel", Shown("open panels:"));
        GameData.Instance.Stars = 99;
        Run("click OnClickSpin");
        Assert.Equal("open panels: BuyStarsPanel", Shown("open panels:"));
        Run("click OnClickBack");
        Assert.Equal("open panels: RoulettePanel", Shown("open panels:"));

        GameData.Instance.Stars = 250;
        Run("click OnClickSpin", "click OnClickSpin");
        Assert.Equal(150, GameData.Instance.Stars);
    }

    /// <summary>
    /// A won ball and the other three kinds taken leave the available lists for the owned ones in
    /// the save file, which a new start reads.
    /// </summary>
    [Fact]
    public void WonItemsAreSaved()
    {
        Start();
        Run("click OnClikRoulette");
        Spin(2);
        var won = GameData.Instance.CurrentBall.Number;
        GameData.Instance.GetAvailableSpecialBall(3);
        GameData.Instance.GetAvailableObjetive(6);
        GameData.Instance.GetAvailableSpecialObjetive(9);

        Start();
        var data = GameData.Instance;
        Assert.Equal(won, data.CurrentBall.Number);
        Assert.Equal(new[] { 35, 32, 41, 25, 3 }, new[] { data.GetAvailableBalls.Count, data.GetAvailableSpecialBalls.Count,
            data.GetAvailableObjetives.Count, data.GetAvailableSpecialObjetives.Count, data.GetMyBalls.Count });
        Assert.Equal(new[] { "Objetive_0", "Objetive_7", "SObjetive_9" }, Pictures("CustomizeObjetiveList"));
    }

    /// <summary>
    /// The present on a first visit whatever the date; at the next visit 23h59 after a claim
    /// not; 24h after, again.
    /// </summary>
    [Fact]
    public void PresentWaitsTwentyFourHours()
    {
        Start();
        GameData.Instance.LastPresentDate = DateTime.Now;
        Run("click OnClikRoulette");
        Assert.DoesNotContain("OnClickPresent", Shown("disabled buttons:"));
        Assert.False(GameData.Instance.IsFirstTime);

        GameData.Instance.LastPresentDate = DateTime.Now.AddHours(-24).AddMinutes(1);
        Run("click OnClickBack", "click OnClikRoulette");
        Assert.Contains("OnClickPresent", Shown("disabled buttons:"));
        GameData.Instance.LastPresentDate = DateTime.Now.AddHours(-24);
        Run("click OnClickBack", "click OnClikRoulette");
        Assert.DoesNotContain("OnClickPresent", Shown("disabled buttons:"));
    }
}
