/*
 * Drives the game's UI canvas. It opens and closes the menu, customize, roulette and buy-stars
 * panels by setting Animator bools, pausing the game through the IGame delegate while a panel is
 * up and raising the canvas sorting order. It charges stars for roulette spins and turns each spin
 * result into a new ball or objetive button or a star reward. It also keeps the star, score and
 * level labels in step with GameData. Awake subscribes to the roulette finish event; Start then
 * registers this object with the parent EventClickController and builds the customize button
 * lists, so those lists exist only once Start has run. Delayed rewards and the automatic roulette
 * close run as coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasController : MonoBehaviour, ICanvas
{
    public GameObject Backround;
    public GameObject ResultPanel;
    public GameObject MenuPanel;
    public GameObject RoulettePanel;
    public GameObject CustomizePanel;
    public GameObject BuyStarsPanel;

    public GameObject CustomizeBallList;
    public GameObject CustomizeObjetiveList;

    public RouletteController RouleteController;

    public Button MenuButton;
    public Button RouletteBackButton;
    public Button RouletteStarsButton;
    public Button SpinButton;

    public Button FreeStarsButton;

    public GameObject PresentButton;
    public GameObject SoundButton;

    public Animator RewardStarsForRouletteAnimation;
    public Animator RewardStarsForVideoAnimation;

    public Text ScoreText;
    public Text BestScoreText;
    public Text StarText;
    public Text StarsMenuText;
    public Text StarsRouletteText;

    public Text LevelText;
    public GameObject LevelBarGameObject;
    public Image LevelBar;
    public Image LevelBarIcon;

    public Animator StarsAnimator;
    
    private Canvas _canvas;
    /// <summary>
    /// Tracks the panel shown now; Panels.None means no panel, and this value steers
    /// ActionMenuClick and CloseCurrentPanel.
    /// </summary>
    private Panels CurrentPanelOpen;
    /// <summary>
    /// Set by OpenPanel just before it switches; ClosePanel reopens it after Customize or BuyStars,
    /// so those panels return to where they were opened from.
    /// </summary>
    private Panels PreviousPanelOpen;
    /// <summary>
    /// Customize buttons, newest first, because each new button is inserted at index 0.
    /// </summary>
    private List<GameObject> ListBallsForCustomizePanel;
    private List<GameObject> ListObjetivesForCustomizePanel;
    private IGame GameDelegate;
    private ISound SoundDelegate;

    /// <summary>
    /// Guards OpenPresent so repeat clicks during the 3.5 second opening animation do not start a
    /// second reward.
    /// </summary>
    private bool PresentOpened = false;

    void Start()
    {
        StarContainer.Instance.Init();
        AddPointContainer.Instance.Init();

        // Registers this canvas as the click controller's delegate, so button clicks reach the
        // methods here.
        GetComponentInParent<EventClickController>().SetCanvasDelegate(this);

        // Picks the sound button sprite from the stored mute flag, the same way SetMute does after
        // a toggle.
        SoundButton.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(Parameters.ButtonsImageFolder + (GameData.Instance.IsMute ? Parameters.ButtonSoundMuteName : Parameters.ButtonSoundName));
        
        ListBallsForCustomizePanel = new List<GameObject>();
        ListObjetivesForCustomizePanel = new List<GameObject>();

        // Each Update call clears, then rebuilds the buttons from GameData and resizes the scroll
        // content.
        UpdateListMyBalls();
        UpdateListMyObjetives();
    }

    void Awake()
    {
        _canvas = FindObjectOfType<Canvas>();
        CurrentPanelOpen = Panels.None;
        // Subscribing in Awake means FinishSpinRoulette runs whenever the roulette raises its
        // finish event.
        RouleteController.RouletteFinishEvent += RouletteFinishEventHandler;
        UpdateStars();
        AdaptScreen();
    }

    private void RouletteFinishEventHandler(object sender, System.EventArgs e)
    {
        // The roulette passes its result as the event sender, so the cast expects a
        // RouletteResults value.
        FinishSpinRoulette((RouletteResults)sender);
    }

    public void SetDelegate(IGame gameDelegate)
    {
        GameDelegate = gameDelegate;
    }

    public void SetSoundDelegate(ISound soundDelegate)
    {
        SoundDelegate = soundDelegate;
    }

    public void Init()
    {
        ResultPanel.GetComponent<Animator>().SetBool("Initial", true);
    }

    public void ClearListMyBalls()
    {
        foreach(GameObject button in ListBallsForCustomizePanel)
        {
            Destroy(button);
        }
    }

    public void ClearListMyObjetives()
    {
        foreach (GameObject button in ListObjetivesForCustomizePanel)
        {
            Destroy(button);
        }
    }

    /// <summary>
    /// Acts as a toggle: with no panel open the menu opens, and an open menu, roulette, customize
    /// or buy-stars panel closes; Shop and other values do nothing.
    /// </summary>
    public void ActionMenuClick()
    {
        switch(CurrentPanelOpen)
        {
            case Panels.None:
                OpenPanel(Panels.Menu);
                break;
            case Panels.Menu:
                ClosePanel(Panels.Menu);
                break;
            case Panels.Roulette:
                ClosePanel(Panels.Roulette);
                break;
            case Panels.Customize:
                ClosePanel(Panels.Customize);
                break;
            case Panels.BuyStars:
                ClosePanel(Panels.BuyStars);
                break;
            default:
                break;
        }
    }

    public void OpenPanel(Panels panel)
    {
        // Saved before CloseAllPanels, which resets CurrentPanelOpen to None, so the panel being
        // left is kept.
        PreviousPanelOpen = CurrentPanelOpen;
        CloseAllPanels();

        // Raises the canvas above other content while a panel is open; 4 is the resting order used
        // when panels close.
        _canvas.sortingOrder = 10;

        switch (panel)
        {
            case Panels.Menu:
                MenuPanel.GetComponent<Animator>().SetBool("Open", true);
                break;
            case Panels.Customize:
                CustomizePanel.GetComponent<Animator>().SetBool("Open", true);
                UpdateSizeListMyBalls();
                UpdateSizeListMyObjetives();
                break;
            case Panels.Roulette:
                // On the first roulette visit the present is offered at once and the flag is
                // cleared for good. After that it is offered once HourForNextPresent hours have
                // passed since the last present; for example, with 24 hours, a present opened at
                // 09:00 becomes available again from 09:00 the next day.
                if (GameData.Instance.IsFirstTime)
                {
                    EnablePresentButton(true);
                    GameData.Instance.IsFirstTime = false;
                }
                else
                {
                    DateTime lastDate = GameData.Instance.LastPresentDate;
                    DateTime nextPresentDate = lastDate.AddHours(Parameters.HourForNextPresent);
                    EnablePresentButton(DateTime.Now >= nextPresentDate);
                }

                RouleteController.InitRoulette();
                RoulettePanel.GetComponent<Animator>().SetBool("Open", true);
                RouleteController.DesappearNewItem();
                break;
            case Panels.Shop:
                break;
            case Panels.BuyStars:
                BuyStarsPanel.GetComponent<Animator>().SetBool("Open", true);
                break;
            // Opening None only restores the resting sort order and returns without pausing, which
            // ClosePanel relies on when there was no previous panel.
            case Panels.None:
                _canvas.sortingOrder = 4;
                return;
        }

        // Reached for every panel other than None, Shop included, so the game is paused even for a
        // panel with no animation.
        CurrentPanelOpen = panel;
        GameDelegate.PauseGame();
    }

    /// <summary>
    /// Resumes the game and lowers the canvas before closing the given panel. The Customize and
    /// BuyStars branches then reopen the previous panel, which pauses the game again. Because
    /// CurrentPanelOpen is None by then, that reopen overwrites PreviousPanelOpen with None, so the
    /// chain goes back only one step.
    /// </summary>
    public void ClosePanel(Panels panel)
    {
        CurrentPanelOpen = Panels.None;

        GameDelegate.ContinueGame();
        _canvas.sortingOrder = 4;

        switch (panel)
        {
            case Panels.Menu:
                MenuPanel.GetComponent<Animator>().SetBool("Open", false);
                break;
            case Panels.Customize:
                CustomizePanel.GetComponent<Animator>().SetBool("Open", false);
                OpenPanel(PreviousPanelOpen);
                break;
            case Panels.Roulette:
                // Closes every panel animator rather than only the roulette one, and hides any
                // item still shown from the last spin.
                CloseAllPanels();
                RouleteController.DesappearNewItem();
                break;
            case Panels.Shop:
                break;
            case Panels.BuyStars:
                BuyStarsPanel.GetComponent<Animator>().SetBool("Open", false);
                OpenPanel(PreviousPanelOpen);
                break;
        }
    }

    /// <summary>
    /// Sets every panel's Open bool to false and marks no panel open; it does not resume the game,
    /// so callers resume it themselves where needed.
    /// </summary>
    private void CloseAllPanels()
    {
        _canvas.sortingOrder = 4;

        MenuPanel.GetComponent<Animator>().SetBool("Open", false);
        CustomizePanel.GetComponent<Animator>().SetBool("Open", false);
        RoulettePanel.GetComponent<Animator>().SetBool("Open", false);
        BuyStarsPanel.GetComponent<Animator>().SetBool("Open", false);

        CurrentPanelOpen = Panels.None;
    }

    public void CloseResultPanel()
    {
        ResultPanel.GetComponent<Animator>().SetBool("Appear", false);
    }

    /// <summary>
    /// Shows the result panel with the latest and best scores, and fills the level bar with the
    /// progress into the current level for the given mode.
    /// </summary>
    public void OpenResultPanel(int latestPoints, int bestScore, int level, GameMode mode)
    {
        ResultPanel.GetComponent<Animator>().SetBool("Appear", true);

        ScoreText.text = latestPoints.ToString();
        BestScoreText.text = bestScore.ToString();

        int totalPointsLevel = 0;
        Sprite modeImage = null;
        switch (mode)
        {
            case GameMode.Endless:
                // Points beyond the level threshold; for example, if PointsForLevel were 100, a
                // total of 350 at level 3 leaves 50.
                totalPointsLevel = GameData.Instance.TotalScoreEndless - (Parameters.PointsForLevel*level);
                modeImage = Resources.Load<Sprite>("Images/Others/Icon_endless");
                break;
            case GameMode.TimeChallenge:
                totalPointsLevel = GameData.Instance.TotalScoreTimeChallenge - (Parameters.PointsForLevel * level);
                modeImage = Resources.Load<Sprite>("Images/Others/Icon_challenge");
                break;
        }

        // Clamped at zero, then divided by the points per level, so the 50 from the example gives
        // a fill of 0.5. For modes outside the two cases the total stays 0 and the icon stays
        // null.
        totalPointsLevel = totalPointsLevel < 0 ? 0 : totalPointsLevel;
        float fill = (float)totalPointsLevel / Parameters.PointsForLevel;

        LevelBar.fillAmount = fill;
        LevelText.text = "Level " + level.ToString();
        LevelBarIcon.sprite = modeImage;
    }

    /// <summary>
    /// Charges PriceForSpin stars only when a spin actually starts, so a click while the wheel is
    /// spinning costs nothing. The menu, back and stars buttons stay locked until
    /// FinishSpinRoulette unlocks them.
    /// </summary>
    public void SpinRoulette()
    {
        bool isEnough = GameData.Instance.Stars >= Parameters.PriceForSpin;

        if(isEnough)
        {
            if(!RouleteController.Spinning)
            {
                RouleteController.Spin();
                MenuButton.interactable = false;
                RouletteBackButton.interactable = false;
                RouletteStarsButton.interactable = false;
                GameData.Instance.Stars -= Parameters.PriceForSpin;
                UpdateStars();
            }
        }
        else
        {
            // With too few stars the buy-stars panel opens with Roulette as the previous panel, so
            // closing it returns to the wheel.
            OpenPanel(Panels.BuyStars);
        }
    }

    /// <summary>
    /// Gives the prize for a finished spin. Item results draw a random entry from the matching
    /// available list, make it the current item, show it on the wheel and add a button for it;
    /// StarsX200 starts the delayed star reward instead.
    /// </summary>
    public void FinishSpinRoulette(RouletteResults result)
    {
        switch (result)
        {
            case RouletteResults.Ball:
                // Random.Range with ints excludes the upper bound, so the index runs from 0 to
                // Count minus 1.
                int ballIndex = UnityEngine.Random.Range(0, GameData.Instance.GetAvailableBalls.Count);
                Ball ball = GameData.Instance.GetAvailableBall(ballIndex);
                // Set before AddBallToList so the new button matches the current ball and appears
                // selected, after ClearBallSelection has unmarked the others.
                GameData.Instance.CurrentBall = ball;
                RouleteController.AnimNewItem(ball.ImageBall);
                ClearBallSelection();
                AddBallToList(ball);
                break;
            case RouletteResults.Objetive:
                int objetiveIndex = UnityEngine.Random.Range(0, GameData.Instance.GetAvailableObjetives.Count);
                Objetive objetive = GameData.Instance.GetAvailableObjetive(objetiveIndex);
                GameData.Instance.CurrentObjetive = objetive;
                RouleteController.AnimNewItem(objetive.ImageObjetive);
                ClearObjetiveSelection();
                AddObjetiveToList(objetive);
                break;
            case RouletteResults.SpecialBall:
                int specialBallIndex = UnityEngine.Random.Range(0, GameData.Instance.GetAvailableSpecialBalls.Count);
                Ball specialBall = GameData.Instance.GetAvailableSpecialBall(specialBallIndex);
                GameData.Instance.CurrentBall = specialBall;
                RouleteController.AnimNewItem(specialBall.ImageBall);
                ClearBallSelection();
                AddBallToList(specialBall);
                break;
            case RouletteResults.SpecialObjetive:
                int specialObjetiveIndex = UnityEngine.Random.Range(0, GameData.Instance.GetAvailableSpecialObjetives.Count);
                Objetive specialObjetive = GameData.Instance.GetAvailableSpecialObjetive(specialObjetiveIndex);
                GameData.Instance.CurrentObjetive = specialObjetive;
                RouleteController.AnimNewItem(specialObjetive.ImageObjetive);
                ClearObjetiveSelection();
                AddObjetiveToList(specialObjetive);
                break;
            case RouletteResults.StarsX200:
                StartCoroutine(RewardStarsEnumerator());
                break;
        }

        MenuButton.interactable = true;
        RouletteBackButton.interactable = true;
        RouletteStarsButton.interactable = true;

        // PlayGame is called first and PauseGame last, so the final request to the game is to
        // pause while the roulette is still on screen.
        GameDelegate.PlayGame();
        GameDelegate.PauseGame();

        // Item wins close the roulette after 3 seconds, if it is still the open panel; a star win
        // keeps the roulette open so the player can spin again.
        if (result != RouletteResults.StarsX200)
        {
            StartCoroutine(FinishRoulette());
        }
        else
        {
            RouleteController.ShowSpinButton();
        }
    }
    
    /// <summary>
    /// Waits 3 seconds, then closes the panel only if the roulette is still the open one, so a
    /// player who has already moved on is not disturbed.
    /// </summary>
    private IEnumerator FinishRoulette()
    {
        yield return new WaitForSeconds(3f);
        if (CurrentPanelOpen == Panels.Roulette)
        {
            CloseCurrentPanel();
        }
    }

    /// <summary>
    /// Sets the scroll content height to 230 units per row, with rows computed as (Count + 1) / 3
    /// in integer division: 4 balls give 1 row and 230, 5 balls give 2 rows and 460, and 0 balls
    /// give 0. The width delta stays 0.
    /// </summary>
    public void UpdateSizeListMyBalls()
    {
        List<Ball> balls = GameData.Instance.GetMyBalls;
        int division = (balls.Count + 1) / 3;

        int size = division * 230;
        CustomizeBallList.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, size);
    }

    /// <summary>
    /// Rebuilds the ball buttons from the owned balls in GameData, then fits the content height.
    /// </summary>
    public void UpdateListMyBalls()
    {
        ClearListMyBalls();

        List<Ball> balls = GameData.Instance.GetMyBalls;

        foreach (var ball in balls)
        {
            AddBallToList(ball);
        }

        UpdateSizeListMyBalls();
    }

    /// <summary>
    /// Applies the same row rule as the ball list to the owned objetives.
    /// </summary>
    public void UpdateSizeListMyObjetives()
    {
        List<Objetive> objetives = GameData.Instance.GetMyObjetives;
        int division = (objetives.Count + 1) / 3;

        int size = division * 230;
        CustomizeObjetiveList.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, size);
    }

    public void UpdateListMyObjetives()
    {
        ClearListMyObjetives();

        List<Objetive> objetives = GameData.Instance.GetMyObjetives;

        foreach (var objetive in objetives)
        {
            AddObjetiveToList(objetive);
        }

        UpdateSizeListMyObjetives();
    }

    private void ClearBallSelection()
    {
        foreach (GameObject button in ListBallsForCustomizePanel)
        {
            SelectButtonShadow(button, false);
        }
    }

    private void ClearObjetiveSelection()
    {
        foreach (GameObject button in ListObjetivesForCustomizePanel)
        {
            SelectButtonShadow(button, false);
        }
    }

    /// <summary>
    /// Marks a customize button as selected or not. It scales the third Image found in the button
    /// (the shadow) to full or zero size, and sets the alpha of the first and third Images to 1 or
    /// 0; Convert.ToInt32 turns the bool into 1 or 0. It needs at least three Image components in
    /// the button's hierarchy.
    /// </summary>
    private void SelectButtonShadow(GameObject button, bool selected)
    {
        if(!selected)
        {
            // hacer más pequeña shadow
            button.GetComponentsInChildren<UnityEngine.UI.Image>()[2].transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            button.GetComponentsInChildren<UnityEngine.UI.Image>()[2].transform.localScale = new Vector3(1, 1, 1);
        }

        Color colorButton = button.GetComponentsInChildren<UnityEngine.UI.Image>()[0].color;
        Color colorShadow = button.GetComponentsInChildren<UnityEngine.UI.Image>()[2].color;

        var convertedSelect = Convert.ToInt32(selected);

        colorButton.a = convertedSelect;
        colorShadow.a = convertedSelect;

        button.GetComponentsInChildren<UnityEngine.UI.Image>()[0].color = colorButton;
        button.GetComponentsInChildren<UnityEngine.UI.Image>()[2].color = colorShadow;
    }

    /// <summary>
    /// Builds a customize button from the shared prefab, shows the ball sprite on its second Image,
    /// and marks it selected when its sprite name matches the current ball's.
    /// </summary>
    private void AddBallToList(Ball ball)
    {
        GameObject button = Instantiate(PrefabManager.GetBallForCustomize());

        bool selected = ball.ImageBall.name == GameData.Instance.CurrentBall.ImageBall.name;
        SelectButtonShadow(button, selected);

        button.GetComponentsInChildren<UnityEngine.UI.Image>()[1].sprite = ball.ImageBall;
        button.transform.SetParent(CustomizeBallList.transform);
        // Sibling index 1 places the new button second under the list, after whatever child sits
        // first.
        button.transform.SetSiblingIndex(1);
        button.transform.localScale = new Vector3(1f, 1f, 1f);
        
        // Clicking makes this ball current, moves the selection mark to this button, closes every
        // panel and resumes play through PlayGame, since CloseAllPanels does not call
        // ContinueGame.
        button.GetComponentInChildren<Button>().onClick.AddListener(() => 
        {
            SoundDelegate.PlayClickSound();
            GameData.Instance.CurrentBall = ball;
            ClearBallSelection();
            SelectButtonShadow(button, true);
            CloseAllPanels();
            GameDelegate.PlayGame();
        });
        
        ListBallsForCustomizePanel.Insert(0, button);
    }

    /// <summary>
    /// Works like AddBallToList but for objetives, using the same prefab and placing the button
    /// under the objetive list.
    /// </summary>
    private void AddObjetiveToList(Objetive objetive)
    {
        GameObject button = Instantiate(PrefabManager.GetBallForCustomize());

        bool selected = objetive.ImageObjetive.name == GameData.Instance.CurrentObjetive.ImageObjetive.name;
        SelectButtonShadow(button, selected);

        button.GetComponentsInChildren<UnityEngine.UI.Image>()[1].sprite = objetive.ImageObjetive;
        button.transform.SetParent(CustomizeObjetiveList.transform);
        button.transform.SetSiblingIndex(1);
        button.transform.localScale = new Vector3(1f, 1f, 1f);
        
        button.GetComponentInChildren<Button>().onClick.AddListener(() => 
        {
            SoundDelegate.PlayClickSound();
            GameData.Instance.CurrentObjetive = objetive;
            ClearObjetiveSelection();
            SelectButtonShadow(button, true);
            CloseAllPanels();
            GameDelegate.PlayGame();
        });
        
        ListObjetivesForCustomizePanel.Insert(0, button);
    }

    public void UpdatePoints(int points)
    {
        ScoreText.text = points.ToString();
    }

    /// <summary>
    /// Writes the star count with an X prefix (120 stars show as X120) to the in-game, menu and
    /// roulette labels, then triggers the star animation.
    /// </summary>
    public void UpdateStars()
    {
        string strStar = "X" +  GameData.Instance.Stars.ToString();
        StarText.text = strStar;
        StarsMenuText.text = strStar;
        StarsRouletteText.text = strStar;
        StarsAnimator.SetTrigger("Anim");
    }

    public void CloseCurrentPanel()
    {
        ClosePanel(CurrentPanelOpen);
    }
    
    /// <summary>
    /// Refreshes the star labels. When the star came from an objetive, a pooled star object is
    /// placed at the parent's position and animated, then handed back to the container.
    /// </summary>
    public void AddStar(Transform parent, bool fromObjetive)
    {
        UpdateStars();
        if (fromObjetive)
        {
            PrefabStarObject star = StarContainer.Instance.Use();
            star.Prefab.transform.SetParent(parent);
            star.Prefab.transform.position = parent.position;
            star.Prefab.GetComponent<Animator>().SetTrigger("Anim");
            StarContainer.Instance.Release(star.Prefab);
        }
    }

    /// <summary>
    /// Enabling triggers the present button's Anim animation; disabling sets its Disable bool.
    /// </summary>
    public void EnablePresentButton(bool enable)
    {
        PresentButton.GetComponent<Button>().interactable = enable;
        if(enable)
        {
            PresentButton.GetComponent<Animator>().SetTrigger("Anim");
        }
        else
        {
            PresentButton.GetComponent<Animator>().SetBool("Disable", true);
        }
       
    }

    public void OpenPresent()
    {
        if(!PresentOpened)
        {
            PresentOpened = true;
            StartCoroutine(OpenPresentEnumerator());
            // The present time is stored as soon as the click is taken, before the reward arrives,
            // so the next-present wait counts from this click.
            GameData.Instance.LastPresentDate = DateTime.Now;
        }
    }

    /// <summary>
    /// Plays the open animation and waits 3.5 seconds, then grants PresentStars, disables the
    /// button and allows another opening.
    /// </summary>
    private IEnumerator OpenPresentEnumerator()
    {
        PresentButton.GetComponent<Animator>().SetTrigger("Open");
        yield return new WaitForSeconds(3.5f);
        SoundDelegate.PlayRewardSound();
        GameDelegate.AddStar(Parameters.PresentStars, false, false);
        EnablePresentButton(false);
        PresentOpened = false;
    }

    /// <summary>
    /// StarsX200 spin reward: plays its animation, waits 3 seconds, then adds RouletteItemStars
    /// through the game delegate.
    /// </summary>
    private IEnumerator RewardStarsEnumerator()
    {
        RewardStarsForRouletteAnimation.SetTrigger("Anim");
        yield return new WaitForSeconds(3f);
        SoundDelegate.PlayRewardSound();
        GameDelegate.AddStar(Parameters.RouletteItemStars, false, true);
    }

    private IEnumerator RewardStarsForVideo(int reward)
    {
        RewardStarsForVideoAnimation.SetTrigger("Anim");
        yield return new WaitForSeconds(3f);
        SoundDelegate.PlayRewardSound();
        GameDelegate.AddStar(reward, false, false);
    }

    /// <summary>
    /// Toggles from the stored mute flag and picks the button sprite directly from the new value.
    /// </summary>
    public void SetMute()
    {
        bool mute = !GameData.Instance.IsMute;
        GameDelegate.SetMute(mute);

        SoundButton.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(Parameters.ButtonsImageFolder + (mute ? Parameters.ButtonSoundMuteName : Parameters.ButtonSoundName));
    }

    /// <summary>
    /// Runs the video reward coroutine on the first MonoBehaviour found in the scene rather than on
    /// this component.
    /// </summary>
    public void RewardStars(int reward)
    {
        FindObjectOfType<MonoBehaviour>().StartCoroutine(RewardStarsForVideo(reward));
    }

    public void PointAnimation(int point)
    {
        // Shows a pooled point label under the result panel and hands it straight back to the
        // container.
        PrefabAddPointObject addPoint = AddPointContainer.Instance.Use(point, ResultPanel.transform);
        AddPointContainer.Instance.Release(addPoint.Prefab);
    }

    public void FreeStarsVideo()
    {
        StartCoroutine(FreeStarsButtonPressed());
    }

    /// <summary>
    /// Locks the free stars button for 35 seconds after a video request.
    /// </summary>
    private IEnumerator FreeStarsButtonPressed()
    {
        FreeStarsButton.interactable = false;
        yield return new WaitForSeconds(35f);
        FreeStarsButton.interactable = true;
    }

    public void StarsForNewLevel()
    {
        StartCoroutine(NewLevelEnumerator());
    }

    /// <summary>
    /// Waits 3 seconds, then plays the reward sound and the level bar animation; any exception from
    /// those two calls is caught and ignored.
    /// </summary>
    private IEnumerator NewLevelEnumerator()
    {
        yield return new WaitForSeconds(3);
        try
        {
            SoundDelegate.PlayRewardSound();
            LevelBarGameObject.GetComponent<Animator>().SetTrigger("Anim");
        }
        catch (Exception)
        {
        }
    }

    public void AdaptScreen()
    {
    }
}
