/*
 * Turns UI button clicks into calls on the canvas and game delegates, playing the click sound
 * before each action. The three delegates are set through the setter methods, and CanvasController
 * sets itself as the canvas delegate in its Start. Every click needs the sound delegate, and each
 * handler also needs the delegate it calls.
 */
using UnityEngine;

public class EventClickController : MonoBehaviour, IEventClick
{
    private ICanvas CanvasDelegate;
    private IGame GameDelegate;
    private ISound SoundDelegate;
    
    public void SetCanvasDelegate(ICanvas canvasDelegate)
    {
        CanvasDelegate = canvasDelegate;
    }

    public void SetGameDelegate(IGame gameDelegate)
    {
        GameDelegate = gameDelegate;
    }

    public void SetSoundDelegate(ISound soundDelegate)
    {
        SoundDelegate = soundDelegate;
    }

    /// <summary>
    /// Closes whatever panel the canvas has open, through CloseCurrentPanel.
    /// </summary>
    public void OnClickBack()
    {
        PlaySoundClick();
        CanvasDelegate.CloseCurrentPanel();
    }

    /// <summary>
    /// The four buy options pass entries 0 to 3 of Parameters.InAppPurchasesList to the game's
    /// purchase call.
    /// </summary>
    public void OnClickBuyOption1()
    {
        PlaySoundClick();
        GameDelegate.Purchase(Parameters.InAppPurchasesList[0]);
    }

    public void OnClickBuyOption2()
    {
        PlaySoundClick();
        GameDelegate.Purchase(Parameters.InAppPurchasesList[1]);
    }

    public void OnClickBuyOption3()
    {
        PlaySoundClick();
        GameDelegate.Purchase(Parameters.InAppPurchasesList[2]);
    }

    public void OnClickBuyOption4()
    {
        PlaySoundClick();
        GameDelegate.Purchase(Parameters.InAppPurchasesList[3]);
    }

    public void OnClickBuyStars()
    {
        PlaySoundClick();
        CanvasDelegate.OpenPanel(Panels.BuyStars);
    }

    public void OnClickCustomize()  
    {
        PlaySoundClick();
        CanvasDelegate.OpenPanel(Panels.Customize);
    }

    /// <summary>
    /// Closes the menu before setting the mode, so the canvas resumes the game through ClosePanel
    /// first.
    /// </summary>
    public void OnClickEndlessMode()
    {
        PlaySoundClick();
        CanvasDelegate.ClosePanel(Panels.Menu);
        GameDelegate.SetCurrentGame(GameMode.Endless);
    }

    public void OnClickFreeStars()
    {
        PlaySoundClick();
        GameDelegate.RequestCurrency();
    }

    /// <summary>
    /// The menu button toggles through ActionMenuClick: it opens the menu, or closes whichever
    /// panel is open.
    /// </summary>
    public void OnClickMenu()
    {
        PlaySoundClick();
        CanvasDelegate.ActionMenuClick();
    }

    public void OnClickPlay()
    {
        PlaySoundClick();
        GameDelegate.PlayGame();
    }

    public void OnClickSpin()
    {
        PlaySoundClick();
        CanvasDelegate.SpinRoulette();
    }

    public void OnClickTimeChallengeMode()
    {
        PlaySoundClick();
        CanvasDelegate.ClosePanel(Panels.Menu);
        GameDelegate.SetCurrentGame(GameMode.TimeChallenge);
    }

    public void OnClikRoulette()
    {
        PlaySoundClick();
        CanvasDelegate.OpenPanel(Panels.Roulette);
    }

    public void OnClickPresent()
    {
        PlaySoundClick();
        CanvasDelegate.OpenPresent();
    }

    public void OnClickSetSound()
    {
        PlaySoundClick();
        CanvasDelegate.SetMute();
    }

    public void OnClickRestorePurchase()
    {
        PlaySoundClick();
        GameDelegate.RestorePurchase();
    }


    private void PlaySoundClick()
    {
        SoundDelegate.PlayClickSound();
    }
}
