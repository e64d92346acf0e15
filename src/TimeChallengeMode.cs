/*
 * Runs the timed game mode on top of BaseGameMode, driving a WatchController. Init restores the
 * saved total and subscribes to the watch finishing, and the first shot starts both the game and
 * the watch. Every shot schedules the next ball after a delay instead of waiting for a point. The
 * run ends when the watch finishes, after which GameOver saves scores and reports them to the
 * IGame delegate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TimeChallengeMode : BaseGameMode
{
	private WatchController _watchController; 

	public TimeChallengeMode(IGame gameDelegate)
	{
		GameDelegate = gameDelegate; 
	}

	public override void Init()
	{
		base.Init();

		TotalScore = GameData.Instance.TotalScoreTimeChallenge;
     	// Integer division, as in endless mode, so any total below PointsForLevel is level 0.
     	CurrentLevel = TotalScore / Parameters.PointsForLevel;

		GameData.Instance.CurrentMode = GameMode.TimeChallenge;
		_watchController = GameObject.FindObjectOfType<WatchController>();
		_watchController.WatchFinishEvent += _watchController_watchFinishEventHandler;
		_watchController.SetVisible(true);
   }
   
   public override void StartGame()
   {
   		base.StartGame();
   		// Gives 10 to 15, because the upper bound is excluded.
   		RandomNumberForStars = UnityEngine.Random.Range(10,16);
   }
   
   public override void PauseGame()
   {
   		base.PauseGame();
   		_watchController.PauseWatch();
   		_watchController.SetVisible(false);
   }

   public override void ContinueGame()
   {
   		base.ContinueGame();
   		// While FirstTime is set the watch has not been started, so there is nothing to resume.
   		if(!FirstTime){
   			 _watchController.ContinueWatch();
   		}

   		_watchController.SetVisible(true);

   }

   public override void Update()
   {
   		// Once the ball object is deactivated, the ball is flagged as unavailable.
   		if(!CurrentBall.Prefab.activeSelf){
   			CurrentBall.IsAvailable = false;
   		}
   }
   
   protected override void ResetGame()
   {
   		base.ResetGame();
   		_watchController.ResetWatch();
   }

   public override void GameOver()
   {
   		base.GameOver();

   		if(LatestScore > GameData.Instance.BestScoreTimeChallengeMode){
   			GameData.Instance.BestScoreTimeChallengeMode = LatestScore;
   		}

   		GameData.Instance.TotalScoreTimeChallenge = TotalScore;

   		int level =  TotalScore / Parameters.PointsForLevel;
     	if(level > CurrentLevel){
     		CurrentLevel = level;

     		GameDelegate.StarsForNewLevel();
     	}

   		GameDelegate.ShowResults(LatestScore,GameData.Instance.BestScoreTimeChallengeMode,level,GameMode.TimeChallenge);
   		GameDelegate.RequestRateUs(level);
   		ResetGame();
   		// Hosted by GameController.Instance. While IsGameOver is set, OnSwipe and the watch
   		// handler do nothing, and this coroutine clears it after three seconds.
   		GameController.Instance.StartCoroutine(GameOverEnumerator());
   }

   protected override void NewBall()
   {
   		base.NewBall();
   }
   
   protected override void ShootBall()
   {
   		// A ball already shot cannot be shot again; the next one only arrives through
   		// NewBallEnumerator.
   		if(XaxisForce != 0f && !CurrentBall.Prefab.GetComponent<BallController>().IsShooted){
	        if(CurrentBall != null){
	            CurrentBall.Prefab.GetComponent<BallController>().Shoot(XaxisForce);
	        }
	        CurrentShadow.Prefab.GetComponent<Animator>().SetTrigger("Anim");
	        GameController.Instance.StartCoroutine(NewBallEnumerator());
	        if(FirstTime) {
	            StartGame();
	            FirstTime = false;
	            _watchController.StartWatch();
	        }
        }
   }

   public override void AddPoint(int points,bool perfectBall)
   {
   		base.AddPoint(points,perfectBall);
   		// Unlike endless mode, points are added without a multiplier.
   		TotalScore += points;
   }

   void _watchController_watchFinishEventHandler (object sender, EventArgs e)
   {
   		if(!IsGameOver){
   			GameOver();
   		}

   }

   // Evento que al realizar un swipe en la pantalla se encarga de ejecutar la funcion ShootBall que se
   // encarga de lanzar la bola.
   public override void OnSwipe(Vector2 firstPosition, float xaxisForce)
   {
   		base.OnSwipe(firstPosition,xaxisForce);
   		if(!IsGameOver && !IsPause){
			// The first shot needs the touch to have started on the ball; after that, any swipe
			// shoots.
			if(FirstTime){
   				if(ControlTouchInBall) {
               		ShootBall();
               		ControlTouchInBall = false;
   				}
   			}else{
   				ShootBall();
   			}
		}

   }


   public override void ClearGame()
   {
   		base.ClearGame();
   		_watchController.ResetWatch();
   }

   // Corrutina que se encarga de esperar Parameters.TimeForNextBall hasta volver a crear una nueva bola y verifica que la partida
   // no ha terminado
   IEnumerator NewBallEnumerator()
   {
        yield return new WaitForSeconds(Parameters.TimeForNextBall);
        // No ball is spawned if the run ended during the wait.
        if(!IsGameOver){
        	NewBall();
        }
    }
   // Esperar 3s y establecer en false la variable IsGameOver.
   IEnumerator GameOverEnumerator()
   {
        yield return new WaitForSeconds(3f);
        IsGameOver = false;
   }
}
