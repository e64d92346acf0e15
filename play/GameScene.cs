// The start's part of the engine: what the scene and prefab files would hold. It registers the
// prefabs and placeholder art under the paths that the scripts load, and builds the game scene
// or the test scene in code.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Builds and loads a scene; the buttons that call each handler are returned by name.
    /// </summary>
    public static Dictionary<string, Button> Build(bool test)
    {
        // The prefabs and placeholder sprites are registered before any scene object is built, so
        // they are all in place by the time Engine.LoadScene runs at the end.
        RegisterPrefabs();
        // Maps a handler method's name to the button that calls it. BuildGame fills it through
        // AddButton, and AddButtons then adds the missing handlers and wires every entry.
        var buttons = new Dictionary<string, Button>();
        if (test)
        {
            // The test scene has no canvas or panels: a lone TestController gets one button per
            // public parameterless method, each a child of the controller's object.
            AddButtons(new GameObject("Test").AddComponent<TestController>(), buttons);
        }
        else
        {
            BuildGame(buttons);
        }
        Engine.LoadScene();
        return buttons;
    }

    /// <summary>
    /// Every controller sits on the one root object "Game", and the UI objects are children of its
    /// transform or of a panel. Each is stored in the matching CanvasController field, so the
    /// canvas reaches it through that field rather than by searching.
    /// </summary>
    private static void BuildGame(Dictionary<string, Button> buttons)
    {
        var root = new GameObject("Game");
        root.AddComponent<Canvas>();
        var canvas = root.AddComponent<CanvasController>();
        var clicks = root.AddComponent<EventClickController>();
        root.AddComponent<GameController>();
        var audio = root.AddComponent<AudioController>();
        root.AddComponent<AudioSource>();
        root.AddComponent<SwipeManager>();
        // Each clip is an empty AudioClip that carries only its name.
        audio.Click = Clip("Click");
        audio.StarSound = Clip("Star");
        audio.RewardStarsSound = Clip("RewardStars");
        var ui = root.transform;

        // Each panel gets an Animator because Player.Show reads a bool from it: "Appear" for
        // ResultPanel and "Open" for the rest.
        canvas.ResultPanel = Add<Animator>("ResultPanel", ui).gameObject;
        canvas.MenuPanel = Add<Animator>("MenuPanel", ui).gameObject;
        canvas.RoulettePanel = Add<Animator>("RoulettePanel", ui).gameObject;
        canvas.CustomizePanel = Add<Animator>("CustomizePanel", ui).gameObject;
        canvas.BuyStarsPanel = Add<Animator>("BuyStarsPanel", ui).gameObject;
        // The background is a root object, not a child of the UI. Its tag lets Player's wall
        // command find it with FindGameObjectWithTag.
        canvas.Backround = new GameObject("Background") { tag = "Background" };
        // Player.Item finds these two lists by name and looks for the customize buttons inside
        // them.
        canvas.CustomizeBallList = Add<RectTransform>("CustomizeBallList", canvas.CustomizePanel.transform).gameObject;
        canvas.CustomizeObjetiveList = Add<RectTransform>("CustomizeObjetiveList", canvas.CustomizePanel.transform).gameObject;

        var roulette = Add<RouletteController>("Roulette", canvas.RoulettePanel.transform);
        roulette.gameObject.AddComponent<AudioSource>();
        roulette.RouletteEfect = Clip("RouletteSegment");
        roulette.SpinButton = AddButton("SpinButton", canvas.RoulettePanel.transform, buttons, "OnClickSpin").gameObject;
        roulette.NewItem = Add<Image>("NewItem", canvas.RoulettePanel.transform).gameObject;
        roulette.NewItem.AddComponent<Animator>();
        // The wheel is found by its tag, so it needs no field; SetParent places it under the
        // roulette panel.
        new GameObject("Wheel") { tag = "Roulette" }.transform.SetParent(canvas.RoulettePanel.transform);
        // Player's segment command finds this object by the name Pointer and sends its Collider2D
        // to the roulette as a trigger.
        Add<Collider2D>("Pointer", canvas.RoulettePanel.transform);
        canvas.RouleteController = roulette;
        canvas.SpinButton = roulette.SpinButton.GetComponent<Button>();

        // Each handler string becomes a key in buttons. AddButtons later resolves it by name with
        // GetMethod on the EventClickController type, so the string must match a public method
        // there.
        canvas.MenuButton = AddButton("MenuButton", ui, buttons, "OnClickMenu");
        canvas.RouletteBackButton = AddButton("RouletteBackButton", canvas.RoulettePanel.transform, buttons, "OnClickBack");
        canvas.RouletteStarsButton = AddButton("RouletteStarsButton", canvas.RoulettePanel.transform, buttons, "OnClickBuyStars");
        canvas.FreeStarsButton = AddButton("FreeStarsButton", canvas.MenuPanel.transform, buttons, "OnClickFreeStars");
        canvas.PresentButton = AddButton("PresentButton", canvas.RoulettePanel.transform, buttons, "OnClickPresent").gameObject;
        canvas.SoundButton = AddButton("SoundButton", canvas.MenuPanel.transform, buttons, "OnClickSetSound").gameObject;
        // Player.Show prints the name of this Image's sprite.
        canvas.SoundButton.AddComponent<Image>();

        canvas.RewardStarsForRouletteAnimation = Add<Animator>("RewardStarsForRoulette", ui);
        canvas.RewardStarsForVideoAnimation = Add<Animator>("RewardStarsForVideo", ui);
        canvas.StarsAnimator = Add<Animator>("Stars", ui);
        canvas.ScoreText = Add<Text>("Score", ui);
        canvas.BestScoreText = Add<Text>("BestScore", canvas.ResultPanel.transform);
        canvas.StarText = Add<Text>("StarsText", ui);
        canvas.StarsMenuText = Add<Text>("StarsMenuText", canvas.MenuPanel.transform);
        canvas.StarsRouletteText = Add<Text>("StarsRouletteText", canvas.RoulettePanel.transform);
        canvas.LevelText = Add<Text>("Level", canvas.ResultPanel.transform);
        canvas.LevelBarGameObject = Add<Animator>("LevelBarObject", canvas.ResultPanel.transform).gameObject;
        canvas.LevelBar = Add<Image>("LevelBar", canvas.LevelBarGameObject.transform);
        // The level bar starts empty; Show prints its fillAmount.
        canvas.LevelBar.fillAmount = 0;
        canvas.LevelBarIcon = Add<Image>("LevelBarIcon", canvas.LevelBarGameObject.transform);

        var watch = Add<WatchController>("Watch", ui);
        watch.gameObject.AddComponent<Image>();
        watch.gameObject.AddComponent<Animator>();
        watch.WatchImage = Add<Image>("WatchImage", watch.transform);
        // Like the level bar, the watch image starts with a fill of 0.
        watch.WatchImage.fillAmount = 0;
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        // This comes last, so the handlers that already have a button above are skipped, and every
        // button built here gets its listener.
        AddButtons(clicks, buttons);
    }

    /// <summary>
    /// A button in the scene for each public handler that has none yet.
    /// </summary>
    private static void AddButtons(MonoBehaviour handler, Dictionary<string, Button> buttons)
    {
        // DeclaredOnly limits the search to methods declared on the handler's own type, leaving
        // out inherited ones. Only parameterless methods qualify, because a click invokes them
        // with no arguments.
        foreach (var method in handler.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (method.GetParameters().Length == 0 && !buttons.ContainsKey(method.Name))
            {
                AddButton(method.Name, handler.transform, buttons, method.Name);
            }
        }
        // This loop covers every entry, including the buttons BuildGame made. Each lambda captures
        // its own method and handler. An exception thrown inside a handler arrives wrapped in
        // TargetInvocationException, which Player.Run logs.
        foreach (var pair in buttons)
        {
            var method = handler.GetType().GetMethod(pair.Key);
            pair.Value.onClick.AddListener(() => method.Invoke(handler, null));
        }
    }

    private static Button AddButton(string name, Transform parent, Dictionary<string, Button> buttons, string handler)
    {
        var button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Animator>();
        // Assigning by key means a second button for the same handler replaces the first in the
        // dictionary.
        buttons[handler] = button;
        return button;
    }

    /// <summary>
    /// With a null parent the object stays at the root, which is how the prefabs are made.
    /// </summary>
    private static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// A blank placeholder sprite, one world unit square, named after its file.
    /// </summary>
    private static Sprite Art(string path)
    {
        // A 100 by 100 pixel rect at 100 pixels per unit gives 1 world unit per side, with the
        // pivot at the centre.
        var texture = new Texture2D(100, 100);
        var sprite = Sprite.Create(texture, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
        // "Images/Others/Icon_endless" gives "Icon_endless". A path with no '/' has LastIndexOf
        // -1, so the whole path is kept.
        sprite.name = path.Substring(path.LastIndexOf('/') + 1);
        Resources.Register(path, sprite);
        return sprite;
    }

    private static void RegisterPrefabs()
    {
        // With <= the ball indexes run from 0 to the count inclusive, one more prefab than the
        // count. The special balls below use <, from 0 to the count minus 1.
        for (var i = 0; i <= GameData.CountTotalAvailableBalls; i++)
        {
            // The sprite's name becomes the prefab object's name in RegisterBall.
            RegisterBall(Parameters.PrefabBallFolder + i, Art(Parameters.ImageBallFolder + i));
        }
        for (var i = 0; i < GameData.CountTotalAvailableSpecialBalls; i++)
        {
            RegisterBall(Parameters.PrefabSpecialBallFolder + i, Art(Parameters.ImageSpecialBallFolder + i));
        }
        for (var i = 0; i <= GameData.CountTotalAvailableObjetives; i++)
        {
            RegisterObjetive(Parameters.PrefabObjetiveFolder + i, Art(Parameters.ImageObjetiveFolder + i));
        }
        for (var i = 0; i < GameData.CountTotalAvailableSpecialObjetives; i++)
        {
            RegisterObjetive(Parameters.PrefabSpecialObjetiveFolder + i, Art(Parameters.ImageSpecialObjetiveFolder + i));
        }
        Art(Parameters.ButtonsImageFolder + Parameters.ButtonSoundName);
        Art(Parameters.ButtonsImageFolder + Parameters.ButtonSoundMuteName);
        Art("Images/Others/Icon_endless");
        Art("Images/Others/Icon_challenge");

        // Prefabs are root objects registered under paths beginning with "Prefab/".
        Resources.Register("Prefab/BallShadow", Add<Animator>("BallShadow", null).gameObject);
        Resources.Register("Prefab/ObjetiveStar", Add<Animator>("ObjetiveStar", null).gameObject);
        var point = Add<Text>("AddPointAnimation", null);
        point.gameObject.AddComponent<Animator>();
        Resources.Register("Prefab/AddPointAnimation", point.gameObject);

        var button = Add<Image>("Button_Customize", null);
        button.gameObject.AddComponent<Button>();
        Add<Image>("Picture", button.transform);
        Add<Image>("Shadow", button.transform);
        Resources.Register("Prefab/Button_Customize", button.gameObject);

        for (var i = 0; i < 16; i++)
        {
            // Each index is written in binary and padded to four digits: 5 gives "101" and then
            // "0101". The sixteen names run from Roulette_0000 to Roulette_1111.
            var name = "Roulette_" + System.Convert.ToString(i, 2).PadLeft(4, '0');
            var wheel = Add<Rigidbody2D>(name, null);
            wheel.gameObject.tag = "RouletteItem";
            Resources.Register("Prefab/Roulette/" + name, wheel.gameObject);
        }

        var customAd = Add<CustomAdController>("CustomAds", null);
        customAd.ImageAd = Add<SpriteRenderer>("ImageAd", customAd.transform).gameObject;
        customAd.ImageAd.AddComponent<ButtonClickCustomAd>();
        customAd.ButtonClose = Add<ButtonCloseCustomAd>("ButtonClose", customAd.transform).gameObject;
        // The ad image and its close button both start inactive.
        customAd.ImageAd.SetActive(false);
        customAd.ButtonClose.SetActive(false);
        Resources.Register("Prefab/CustomAds", customAd.gameObject);
    }

    private static void RegisterBall(string path, Sprite sprite)
    {
        var ball = Add<SpriteRenderer>(sprite.name, null);
        ball.sprite = sprite;
        // The "Player" tag is how Player.BallInFlight finds balls, and it reads
        // BallController.IsShooted on each one.
        ball.gameObject.tag = "Player";
        ball.gameObject.AddComponent<CircleCollider2D>();
        ball.gameObject.AddComponent<Rigidbody2D>();
        ball.gameObject.AddComponent<Animator>();
        ball.gameObject.AddComponent<AudioSource>();
        var controller = ball.gameObject.AddComponent<BallController>();
        controller.ThrowingClip = Clip("Throwing");
        controller.BouncingClip = Clip("Bouncing");
        Resources.Register(path, ball.gameObject);
    }

    private static void RegisterObjetive(string path, Sprite sprite)
    {
        var target = Add<SpriteRenderer>(sprite.name, null);
        target.sprite = sprite;
        // Player.Hit finds the target by this tag and moves the ball relative to its position, (0,
        // 3, 0) by default.
        target.gameObject.tag = "Objetive";
        target.transform.position = new Vector3(0, 3, 0);
        target.transform.localScale = Vector3.one * 0.7f;
        target.gameObject.AddComponent<Animator>();
        target.gameObject.AddComponent<AudioSource>();
        target.gameObject.AddComponent<ObjetiveController>().BellClip = Clip("Bell");
        Resources.Register(path, target.gameObject);
    }
}
