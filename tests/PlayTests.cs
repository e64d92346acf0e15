/*
 * Runs the game through the typed commands of GameTest (swipe, hit, wall, wait, click, show) and
 * checks scores, stars, panels, the watch, the moving target, the ball pool and the save file
 * through GameController, GameData and the other singletons. Each test begins with Start, which
 * resets all static state and builds the scene, so anything read through an Instance must be read
 * after it. A second Start inside a test acts as a restart: the new objects read back the save
 * written to SaveFolder.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starting, both modes, the menu, levels and saved progress, run from the start, and the rules
/// that they rest on.
/// </summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// A swipe that throws the ball. At the start of a game only this one prints Throwing; "swipe 1
    /// -2 1.3 -1" does not, though it does once a time challenge is under way.
    /// </summary>
    private const string Shot = "swipe 0 -4.2 0.3 -3";

    /// <summary>
    /// Read again on every use, since switching mode or calling Start replaces the mode object that
    /// GameController holds.
    /// </summary>
    private static BaseGameMode Mode
    {
        get { return GameController.Instance.CurrentGameMode; }
    }

    /// <summary>
    /// True when the named panel's Animator has the bool set: "Open" for the menu, "Appear" for the
    /// result panel.
    /// </summary>
    private static bool Open(string panel, string parameter = "Open")
    {
        return GameObject.Find(panel).GetComponent<Animator>().GetBool(parameter);
    }

    [Fact]
    public void StartLoadsConfigAndANewSave()
    {
        // With an empty save folder the game starts from its initial data: 100 stars, ball and
        // target number 0, Endless mode, and "show" prints ": X100" three times.
        Start();
        Assert.Contains("GameLog - Load Data", Printed);
        Assert.Contains("[appsflyer] init", Printed);
        Assert.Contains("GameLog - Active RemoteConfig", Printed);
        Assert.Contains("OnInitialized: PASS", Printed);
        Assert.Contains("[ads] banner shown", Printed);
        Assert.Equal(100, GameData.Instance.Stars);
        Assert.Equal(0, GameData.Instance.CurrentBall.Number);
        Assert.Equal(0, GameData.Instance.CurrentObjetive.Number);
        Assert.Equal(GameMode.Endless, GameData.Instance.CurrentMode);
        Assert.Equal(3, Count(Run("show"), ": X100"));
    }

    [Fact]
    public void EndlessGameScoresHitsAndEndsWhenABallIsMissed()
    {
        Start();
        Assert.DoesNotContain("Throwing", Run("swipe 1 -2 1.3 -1"));
        Assert.Contains("Throwing", Run(Shot));
        // A hit at offset 0.5 with no wall scores 1.
        Run("hit 0.5");
        Assert.Equal(1, Mode.LatestScore);
        // A wall bounce and then a hit at 0 take the score from 1 to 5, a step of 4, which the
        // point animation shows as +4.
        Run(Shot, "wall", "hit 0");
        Assert.Equal(5, Mode.LatestScore);
        var shown = Run("show");
        Assert.Contains("text Score: 5", shown);
        Assert.Contains("text AddPointAnimation: +4", shown);

        // A shot with no hit ends the game. The result panel is still closed 1.2 seconds later and
        // is open after 1.3.
        Run(Shot, "wait 1.2");
        Assert.False(Open("ResultPanel", "Appear"));
        Run("wait 0.1");
        Assert.True(Open("ResultPanel", "Appear"));
        Assert.Contains("text BestScore: 5", Run("show"));
        Assert.Equal(5, GameData.Instance.BestScoreEndlessMode);
        Assert.Equal(10, GameData.Instance.TotalScoreEndless);

        // A new shot from the result screen starts a new game at 0 and closes the panel.
        Run(Shot);
        Assert.Equal(0, Mode.LatestScore);
        Assert.False(Open("ResultPanel", "Appear"));
    }

    [Fact]
    public void TimeChallengeRunsOnTheWatch()
    {
        Start();
        // Picking the time challenge closes the menu and shows the watch at full alpha.
        Run("click OnClickMenu", "click OnClickTimeChallengeMode");
        Assert.False(Open("MenuPanel"));
        Assert.Equal(1, GameObject.Find("WatchImage").GetComponent<Image>().color.a);
        Assert.DoesNotContain("Throwing", Run("swipe 1 -2 1.3 -1"));
        // The first shot starts the watch, so it has some fill 0.1 seconds later, and from then on
        // the other swipe throws too. A hit at 0 with no wall scores 2.
        Run(Shot, "wait 0.1");
        Assert.True(GameObject.Find("WatchImage").GetComponent<Image>().fillAmount > 0);
        Assert.Contains("Throwing", Run("swipe 1 -2 1.3 -1", "hit 0"));
        Assert.Equal(2, Mode.LatestScore);

        // Counting from that shot, 19.6 seconds is still short of the watch's end and 20.2 is past
        // it. The watch runs 20 seconds, as WatchFillsOverTimeAndEndsOnce shows, and its fill is
        // back to 0 once it ends.
        Run("wait 19.5");
        Assert.False(Open("ResultPanel", "Appear"));
        Run("wait 0.6");
        Assert.True(Open("ResultPanel", "Appear"));
        Assert.Equal(2, GameData.Instance.BestScoreTimeChallengeMode);
        Assert.Equal(2, GameData.Instance.TotalScoreTimeChallenge);
        Assert.Equal(0, GameObject.Find("WatchImage").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void MenuPausesTheGameAndSwitchesMode()
    {
        Start();
        // The menu is opened in the middle of a timed game.
        Run("click OnClickMenu", "click OnClickTimeChallengeMode", Shot, "click OnClickMenu");
        var watch = GameObject.Find("WatchImage").GetComponent<Image>();
        var fill = watch.fillAmount;
        // While the menu is open, a second passes with the target paused, the watch hidden (alpha
        // 0) and its fill unchanged.
        Run("wait 1");
        Assert.True(Open("MenuPanel"));
        Assert.True(Mode.CurrentObjetive.GetComponent<ObjetiveController>().Pause);
        Assert.Equal(fill, watch.fillAmount);
        Assert.Equal(0, watch.color.a);

        // Closing the menu resumes both the target and the watch.
        Run("click OnClickMenu", "wait 1");
        Assert.False(Open("MenuPanel"));
        Assert.False(Mode.CurrentObjetive.GetComponent<ObjetiveController>().Pause);
        Assert.True(watch.fillAmount > fill);

        // Switching to endless both replaces the mode and records it in GameData. OnClickPlay then
        // restarts the game, so the point from the hit is gone.
        Run("click OnClickMenu", "click OnClickEndlessMode");
        Assert.IsType<EndlessMode>(Mode);
        Assert.Equal(GameMode.Endless, GameData.Instance.CurrentMode);
        Run(Shot, "hit 0.5", "click OnClickPlay");
        Assert.Equal(0, Mode.LatestScore);
    }

    [Fact]
    public void ProgressIsKeptOverARestart()
    {
        Start();
        // Endless game: a 1-point hit, then a miss that ends it. Then sound is switched off. Then
        // a timed game with a 1-point hit, ended by the 21-second wait.
        Run(Shot, "hit 0.5", Shot, "wait 2", "click OnClickSetSound", "click OnClickMenu", "click OnClickTimeChallengeMode", Shot, "hit 0.5", "wait 21");
        // GetAvailableBall(0) must leave two balls in GetMyBalls. The second ball is made current
        // so its sprite name can be checked after the restart.
        GameData.Instance.GetAvailableBall(0);
        GameData.Instance.CurrentBall = GameData.Instance.GetMyBalls[1];
        // Everything is rebuilt here, so each value asserted below must have come back from the
        // save file.
        Start();
        Assert.Equal(GameMode.TimeChallenge, GameData.Instance.CurrentMode);
        Assert.Equal(1, GameData.Instance.BestScoreEndlessMode);
        Assert.Equal(2, GameData.Instance.TotalScoreEndless);
        Assert.Equal(1, GameData.Instance.BestScoreTimeChallengeMode);
        Assert.Equal(1, GameData.Instance.TotalScoreTimeChallenge);
        Assert.Equal(2, GameData.Instance.GetMyBalls.Count);
        Assert.Equal("Ball_1", GameData.Instance.CurrentBall.ImageBall.name);
        Assert.True(GameData.Instance.IsMute);
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("sound button Button_37_1", Run("show"));
    }

    /// <summary>
    /// The streak star comes with the third perfect shot in a row; the remainder of the score
    /// against the mode's number gives a star at 0, or at 0 and 1 for a perfect shot.
    /// </summary>
    [Fact]
    public void AddPointsGivesStarsForStreaksAndRemainders()
    {
        Start();
        // With 7 as the number and a score of 3, the remainder is 3, so only the streak can give a
        // star here: none for the first two perfect shots, one for the third.
        Mode.RandomNumberForStars = 7;
        Mode.LatestScore = 3;
        GameController.Instance.AddPoints(2, true);
        GameController.Instance.AddPoints(2, true);
        Assert.Equal(100, GameData.Instance.Stars);
        GameController.Instance.AddPoints(2, true);
        Assert.Equal(101, GameData.Instance.Stars);

        // None of these four calls adds a star.
        GameController.Instance.AddPoints(2, true);
        GameController.Instance.AddPoints(1, false);
        GameController.Instance.AddPoints(2, true);
        GameController.Instance.AddPoints(2, true);
        Assert.Equal(101, GameData.Instance.Stars);

        // At a score of 14 the remainder is 0, a star for any shot. At 15 the remainder is 1, a
        // star only for the perfect call.
        Mode.LatestScore = 14;
        GameController.Instance.AddPoints(1, false);
        Assert.Equal(102, GameData.Instance.Stars);
        Mode.LatestScore = 15;
        GameController.Instance.AddPoints(1, false);
        Assert.Equal(102, GameData.Instance.Stars);
        GameController.Instance.AddPoints(2, true);
        Assert.Equal(103, GameData.Instance.Stars);

        // After these awards, five Use calls are made and the next one must give null. ResetAll
        // then runs.
        for (var i = 0; i < 5; i++)
        {
            StarContainer.Instance.Use();
        }
        Assert.Null(StarContainer.Instance.Use());
        StarContainer.Instance.ResetAll();
    }

    [Fact]
    public void TargetScoresOnlyFallingBallsAndDoublesPerfectHits()
    {
        Start();
        // Sending the trigger by hand straight after the throw, before any "hit", scores nothing.
        Run(Shot);
        var ball = GameObject.FindGameObjectWithTag("Player");
        Mode.CurrentObjetive.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
        Assert.Equal(0, Mode.LatestScore);
        // Hits expected: 1 at offset 0.2, 2 at 0.2 after a wall, and 2 at -0.1 with no wall, for
        // totals of 1, 3 and 5.
        Run("hit 0.2");
        Assert.Equal(1, Mode.LatestScore);
        Run(Shot, "wall", "hit 0.2");
        Assert.Equal(3, Mode.LatestScore);
        Run(Shot, "hit -0.1");
        Assert.Equal(5, Mode.LatestScore);
    }

    [Fact]
    public void TargetMovesAndShrinksWithTheScoreAndTurnsAtWalls()
    {
        Start();
        var target = Mode.CurrentObjetive.transform;
        var start = target.position;
        // At a score of 0 the target stays still.
        Run("wait 0.5");
        Assert.Equal(start.x, target.position.x);

        // At a score of 10 it moves right only, with y unchanged.
        Mode.Score = 10;
        Run("wait 0.5");
        Assert.True(target.position.x > start.x);
        Assert.Equal(start.y, target.position.y);

        // At a score of 30, a RightWall trigger sends it left and down, and its scale is 0.6. The
        // same collider is reused below with a new tag.
        Mode.Score = 30;
        var wall = new GameObject("Wall") { tag = "RightWall" }.AddComponent<Collider2D>();
        Mode.CurrentObjetive.SendMessage("OnTriggerEnter2D", wall);
        var turned = target.position;
        Run("wait 0.5");
        Assert.True(target.position.x < turned.x && target.position.y < turned.y);
        Assert.Equal(0.6f, target.localScale.x);

        // A TopWall trigger flips the vertical direction while x keeps falling.
        wall.gameObject.tag = "TopWall";
        Mode.CurrentObjetive.SendMessage("OnTriggerEnter2D", wall);
        turned = target.position;
        Run("wait 0.5");
        Assert.True(target.position.x < turned.x && target.position.y > turned.y);
    }

    [Fact]
    public void ANewLevelGivesStarsOnceAndFillsTheBar()
    {
        Start();
        // Setting the total writes the save, and the restart reads 498 back before the two games
        // below.
        GameData.Instance.TotalScoreEndless = 498;
        Start();
        // One game of a 1-point hit and a miss reaches level 1: 50 stars are given and the level
        // bar starts at 0.
        Run(Shot, "hit 0.5", Shot, "wait 3");
        Assert.Equal(150, GameData.Instance.Stars);
        Assert.Contains("text Level: Level 1", Run("show"));
        Assert.Equal(0, GameObject.Find("LevelBar").GetComponent<Image>().fillAmount);

        // A second such game gives no more stars and leaves the bar at 0.004.
        Run(Shot, "hit 0.5", Shot, "wait 3");
        Assert.Equal(150, GameData.Instance.Stars);
        Assert.Equal(0.004f, GameObject.Find("LevelBar").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void BallPoolKeepsItsBallsForTheSamePrefabAndHandsOutFreeOnes()
    {
        Start();
        var pool = BallContainer.Instance;
        // Init with the prefab already in use keeps the pooled balls, so the same last ball comes
        // back.
        var first = pool.UseLastBall();
        pool.Init(GameData.Instance.CurrentBall.PrefabBall);
        Assert.Same(first, pool.UseLastBall());

        // Use hands out a different ball and activates it. Release makes it available again and
        // inactive.
        var next = pool.Use();
        Assert.NotSame(first, next);
        Assert.True(next.Prefab.activeSelf);
        pool.Release(next.Prefab);
        Assert.True(next.IsAvailable);
        Assert.False(next.Prefab.activeSelf);

        // Init with another prefab destroys the old balls, so first.Prefab tests false, and the
        // last ball now carries the Ball_1 sprite.
        pool.Init(new Ball(false, 1).PrefabBall);
        Assert.False(first.Prefab);
        Assert.Equal("Ball_1", pool.UseLastBall().Prefab.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void SaveFileStartsWithTheInitialDataAndKeepsWhatIsWritten()
    {
        Start();
        // A new GameData with no saved values holds the initial lists and their counts.
        var data = new GameData();
        Assert.True(data.IsFirstTime);
        Assert.False(data.NoAds);
        Assert.Single(data.GetMyBalls);
        Assert.Single(data.GetMyObjetives);
        Assert.Equal(36, data.GetAvailableBalls.Count);
        Assert.Equal(1, data.GetAvailableBalls[0].Number);
        Assert.Equal(33, data.GetAvailableSpecialBalls.Count);
        Assert.Equal(42, data.GetAvailableObjetives.Count);
        Assert.Equal(26, data.GetAvailableSpecialObjetives.Count);

        // Setting a value on the instance writes kys.dat, which a fresh GameData reads back as 7.
        GameData.Instance.Stars = 7;
        Assert.Equal(7, new GameData().Stars);
        Assert.True(System.IO.File.Exists(SaveFolder + "/kys.dat"));
    }

    [Fact]
    public void WatchFillsOverTimeAndEndsOnce()
    {
        Start();
        var watch = GameObject.FindObjectOfType<WatchController>();
        var ends = 0;
        watch.WatchFinishEvent += (sender, e) => ends++;
        // Half the fill after 10 seconds gives a 20-second watch. The finish event fires once at
        // 20.1 seconds, not again 5 seconds later, and the fill is back to 0.
        watch.StartWatch();
        Run("wait 10");
        Assert.Equal(0.5f, GameObject.Find("WatchImage").GetComponent<Image>().fillAmount, 2);
        Run("wait 10.1");
        Assert.Equal(1, ends);
        Run("wait 5");
        Assert.Equal(1, ends);
        Assert.Equal(0, GameObject.Find("WatchImage").GetComponent<Image>().fillAmount);
    }
}
