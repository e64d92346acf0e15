/*
 * Holds all saved game state in one object, which GameData writes to kys.dat with BinaryFormatter;
 * each GameData setter loads the whole object, changes one member and writes it all back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class PersistentData
{
    public PersistentData()
    {
    	
    }

    public int DataVersionNumber { get; set; }

	/// <summary>
	/// Starts with CountTotalAvailableBalls normal balls numbered from 1; GetAvailableBall removes
	/// one by index and appends it to MyBalls.
	/// </summary>
	public List<Ball> AvailableBalls { get; set; }

	public List<Ball> AvailableSpecialBalls { get; set; }

	public List<Objetive> AvailableObjetives { get; set; }

	public List<Objetive> AvailableSpecialObjetives { get; set; }

    public List<Ball> MyBalls { get; set; }

    public List<Objetive> MyObjetives { get; set; }

	public int Starts { get; set; }

	public GameMode CurrentMode { get; set; }

	public int BestScoreEndlessMode { get; set;}

	public int BestScoreTimeChallengeMode { get; set; }

	public int TotalScoreEndless { get; set; }

	public int TotalScoreTimeChallenge { get; set; }

	public Ball CurrentBallData { get; set; }

    public Objetive CurrentObjetiveData { get; set; }

    public DateTime LastPresentData { get; set; }

    public bool IsFirsTime { get; set; }

    public bool IsMute { get; set; }

    public bool NoAds { get; set; }

	public bool NotShowRateUs { get; set; }

	public int IntentsRateUs { get; set; }

}
