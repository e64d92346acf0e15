/*
 * Contract for a game covering the session lifecycle, scoring, stars, interstitial and rate-us
 * requests, purchases, muting and the results screen.
 */
using UnityEngine;

public interface IGame
{
    void Init();
    void StartGame();
    void PauseGame();
    void ContinueGame();
    void GameOver();
    void ClearGame();
    void PlayGame();
    void SetMute(bool mute);
    void ShowResults(int latestPoints, int bestScore, int level, GameMode mode);
    void HideResults();
    void UpdateCurrentPoints(int points);
    void AddPoints(int points, bool perfectShoot);
    /// <summary>
    /// Both flags default to false, so a call with just a count adds stars from neither an
    /// objective nor the roulette.
    /// </summary>
    void AddStar(int stars, bool fromObjetive = false, bool fromRoulette = false);
    void RequestInterstitial();
    void RequestCurrency();
    void RequestRateUs(int level);
    void SetCurrentGame(GameMode mode);
    void Purchase(InAppPurchases consumable);
    void RestorePurchase();
    void NotifyRestorePurchase();
    void OnDestroyBall();
    void StarsForNewLevel();
    void Loading(bool load);
}
