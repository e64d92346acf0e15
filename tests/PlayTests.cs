using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Starting, both modes, the menu, levels and saved progress, run from the start.
/// </summary>
public class PlayTests : GameTest
{
    private const string Shot = "swipe 0 -4.2 0.3 -3";

    [Fact]
    public void StartLoadsConfigAndANewSave()
    {
        Start();
        Assert.Contains("GameLog - Load Data", Printed);
        Assert.Contains("[appsflyer] init", Printed);
        Assert.Contains("GameLog - Active RemoteConfig", Printed);
        Assert.Contains("OnInitialized: PASS", Printed);
        Assert.Contains("[ads] banner shown", Printed);
        Assert.Equal(100, GameData.Instance.Starts);
        Assert.Equal(0, GameData.Instance.CurrentBall.Number);
        Assert.Equal(0, GameData.Instance.CurrentObjetive.Number);
        Assert.Equal(GameMode.Endless, GameData.Instance.CurrentMode);
        Assert.Equal(3, Count(Run("show"), ": X100"));
    }
}
