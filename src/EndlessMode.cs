/*
 * Runs the endless game mode on top of BaseGameMode. Init restores the saved endless total and
 * level. The first swipe that touched the ball starts the game and shoots, and each point adds a
 * multiplied amount to the total and spawns the next ball. Destroying the ball ends the run.
 * GameOver writes best and total scores through GameData, which saves to disk on each set, and
 * reports the results to the IGame delegate.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class EndlessMode : BaseGameMode
{
	public EndlessMode(IGame gameDelegate){
		GameDelegate = gameDelegate; 
	}

	public override void Init()
	{
		base.Init();
		TotalScore = GameData.Instance.TotalScoreEndless;
     	// Integer division: with a PointsForLevel of 100, a total of 250 gives level 2.
     	CurrentLevel = TotalScore / Parameters.PointsForLevel;
     	
		GameData.Instance.CurrentMode = GameMode.Endless;
		GameObject.FindObjectOfType<WatchController>().SetVisible(false);
		GameObject.FindObjectOfType<WatchController>().ResetWatch();
   }
   
   public override void StartGame()
   {
   		base.StartGame();
   		// Range over ints excludes the upper bound, so this yields 5 to 8.
   		RandomNumberForStars = UnityEngine.Random.Range(5,9);
   }

   public override void GameOver()
   {
   		base.GameOver();

   		if(LatestScore > GameData.Instance.BestScoreEndlessMode){
   			GameData.Instance.BestScoreEndlessMode = LatestScore;
   		}

   		GameData.Instance.TotalScoreEndless = TotalScore;

   		int level =  TotalScore / Parameters.PointsForLevel;
     	// Only a rise in level grants stars, and CurrentLevel is updated first so the same level
     	// is not rewarded twice.
     	if(level > CurrentLevel){
     		CurrentLevel = level;

     		GameDelegate.StarsForNewLevel();

     	}
     	GameDelegate.ShowResults(LatestScore,GameData.Instance.BestScoreEndlessMode,level,GameMode.Endless);
     	GameDelegate.RequestRateUs(level);

   		ResetGame();
   }
        
   protected override void ShootBall()
   {
   		if(XaxisForce != 0f && !IsPause){
			if(FirstTime) {
	            StartGame();
	            FirstTime = false;
	        }
	        if(CurrentBall != null){
	            CurrentBall.Prefab.GetComponent<BallController>().Shoot(XaxisForce);
	            
	        }
	        CurrentShadow.Prefab.GetComponent<Animator>().SetTrigger("Anim");
        }
			  
   }

   public override  void AddPoint(int points,bool perfectBall)
   {
   		base.AddPoint(points,perfectBall);
   		TotalScore += Parameters.MultiplierEndlessPointsForLevel * points;
   		NewBall();

   }

   public override void OnSwipe(Vector2 firstPosition, float xaxisForce)
   {
   		base.OnSwipe(firstPosition,xaxisForce);
   		if(ControlTouchInBall && !IsPause){
   			ShootBall();
   			ControlTouchInBall = false;
		}
   }

   public override void OnDestroyBall ()
   {
   	   if(!IsGameOver){
   	   		GameOver();
   	   }
   }

  }
