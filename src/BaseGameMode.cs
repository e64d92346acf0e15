/*
 * Holds the state and flow shared by every game mode. Init builds the ball pool and a fresh
 * objective that is wired back to this mode, and StartGame resets the round through the IGame
 * delegate. The objective reports hits through AddPoint. Score drives the objective's movement,
 * while LatestScore is the displayed total, and every write to LatestScore pushes the new value to
 * the delegate. GameOver counts qualifying game overs toward an interstitial before ClearGame
 * removes the objectives.
 */
using System;
using UnityEngine;


public abstract class BaseGameMode
{
    protected IGame GameDelegate;

    /// <summary>
    /// Read by GameController.AddStar as the point where the star animation starts.
    /// </summary>
    public GameObject CurrentObjetive;
    protected PrefabBallObject CurrentBall;
    protected PrefabBallObject CurrentShadow;

    public int Score { get; set; }
    public bool IsGameOver { get; set; }
    protected bool IsPause { get; set; }
    protected bool FirstTime { get; set; }
    protected int TotalScore { get; set; }
    protected int CurrentLevel { get; set; }
    public bool ControlTouchInBall { get; set; }
    protected float XaxisForce { get; set; }
    /// <summary>
    /// Divisor for the bonus-star check that GameController.AddPoints runs against LatestScore.
    /// </summary>
    public int RandomNumberForStars { get; set; }

    public int LatestScore
    {
        get { return _latestScore; }
        set
        {
            _latestScore = value;
            GameDelegate.UpdateCurrentPoints(_latestScore);
        }
    }

    private int _latestScore;


    public virtual void Update()
    {
    }

    /// <summary>
    /// An earlier objective is destroyed first, so repeated Init calls replace the tracked
    /// objective instead of stacking them. The new objective gets this mode as its delegate so it
    /// can read Score and call AddPoint.
    /// </summary>
    public virtual void Init()
    {
        BallContainer.Instance.Init(GameData.Instance.CurrentBall.PrefabBall);
        CurrentBall = BallContainer.Instance.UseLastBall();
        CurrentShadow = BallContainer.Instance.UseShadow();
        if (CurrentObjetive != null)
        {
            UnityEngine.Object.Destroy(CurrentObjetive);
        }
        CurrentObjetive = UnityEngine.Object.Instantiate(GameData.Instance.CurrentObjetive.PrefabObjetive);
        CurrentObjetive.GetComponent<ObjetiveController>().SetDelegate(this);
        FirstTime = true;
    }

    public virtual void StartGame()
    {
        GameDelegate.Init();
        GameDelegate.HideResults();

        LatestScore = 0;

        GameDelegate.UpdateCurrentPoints(LatestScore);

        IsGameOver = false;
        IsPause = false;
    }

    public virtual void PauseGame()
    {
        IsPause = true;
        CurrentObjetive.GetComponent<ObjetiveController>().Pause = true;
    }

    public virtual void ContinueGame()
    {
        IsPause = false;
        CurrentObjetive.GetComponent<ObjetiveController>().Pause = false;
    }

    /// <summary>
    /// The pool is reset before NewBall takes a ball from it.
    /// </summary>
    protected virtual void ResetGame()
    {
        FirstTime = true;

        BallContainer.Instance.Reset();

        NewObjetive();

        NewBall();
    }

    /// <summary>
    /// Only game overs scoring at least MinScoreToAddGameOverAds are counted. When the static
    /// counter reaches ConsecutiveGameOverForShowVideo it returns to 0 and an interstitial is
    /// requested.
    /// </summary>
    public virtual void GameOver()
    {
        IsGameOver = true;
        if (LatestScore >= Parameters.MinScoreToAddGameOverAds)
        {
            GameData.CurrentGameOverConsecutives++;
            if (GameData.CurrentGameOverConsecutives >= Parameters.ConsecutiveGameOverForShowVideo)
            {
                GameData.CurrentGameOverConsecutives = 0;
                GameDelegate.RequestInterstitial();
            }
        }

        ClearGame();
    }

    protected virtual void NewBall()
    {
        CurrentBall = BallContainer.Instance.Use();
        // Rebind returns the shadow's animator to its default state for the new ball.
        CurrentShadow.Prefab.GetComponent<Animator>().Rebind();
    }

    protected virtual void NewObjetive()
    {
        if (CurrentObjetive)
        {
            UnityEngine.Object.Destroy(CurrentObjetive);
        }
        CurrentObjetive = UnityEngine.Object.Instantiate(GameData.Instance.CurrentObjetive.PrefabObjetive);
        CurrentObjetive.GetComponent<ObjetiveController>().SetDelegate(this);
    }

    protected virtual void ShootBall()
    {
    }

    /// <summary>
    /// Destroys every object tagged Objetive, not only CurrentObjetive. Score goes back to 0, but
    /// LatestScore keeps its value until StartGame sets it to 0.
    /// </summary>
    public virtual void ClearGame()
    {
        var objetives = GameObject.FindGameObjectsWithTag("Objetive");
        foreach (var objetive in objetives)
        {
            UnityEngine.Object.Destroy(objetive);
        }
        CurrentShadow.Prefab.GetComponent<Animator>().Rebind();
        Score = 0;
    }

    /// <summary>
    /// LatestScore is set before GameDelegate.AddPoints runs, so the delegate sees the new total.
    /// For example, with LatestScore 14 and 2 points, Score and LatestScore both become 16, the
    /// display shows 16, and then AddPoints is called.
    /// </summary>
    public virtual void AddPoint(int points, bool perfectBall)
    {
        Score = LatestScore + points;
        LatestScore = Score;
        GameDelegate.AddPoints(points, perfectBall);
    }

    /// <summary>
    /// ControlTouchInBall changes only while the ball's Prefab exists; otherwise it keeps its last
    /// value. The start point is tested against the sprite bounds with z 0. XaxisForce is always
    /// stored.
    /// </summary>
    public virtual void OnSwipe(Vector2 firstPosition, float xaxisForce)
    {
        if (CurrentBall.Prefab)
        {
            ControlTouchInBall = CurrentBall.Prefab.GetComponent<SpriteRenderer>().bounds.Contains(firstPosition);
        }

        XaxisForce = xaxisForce;
    }

    public virtual void OnDestroyBall()
    {
    }
}
