// The start's typed commands: a player's touches, the engine's collisions and the SDKs'
// answers, one command a line; each runs frames of 1/60 second where time has to pass.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Each Engine.Step in this class advances the scene by one sixtieth of a second, about 0.0167
    /// s.
    /// </summary>
    public const float Frame = 1f / 60;

    private const string Usage = "commands: wait S | swipe X1 Y1 X2 Y2 | click NAME | item ball|sball|objetive|sobjetive N | hit DX | wall | segment N | tap NAME | notify KEY=VALUE ... | answer BUTTON | show";

    /// <summary>
    /// Keyed by handler method name; the click and show commands use it.
    /// </summary>
    private readonly Dictionary<string, Button> Buttons;

    /// <summary>
    /// Builds and loads the game scene (or the test scene), then runs its first frame.
    /// </summary>
    public Player(bool test = false)
    {
        Buttons = GameScene.Build(test);
        // One frame runs here, so the scene has started before the first command.
        Engine.Step(Frame);
    }

    public void Run(string line)
    {
        // Removing empty entries means repeated spaces do not produce empty words.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // An unknown command, or one that returns false, prints the usage. A missing argument
            // raises IndexOutOfRangeException from args[i], and a word that is not a number raises
            // FormatException from float.Parse; both also print the usage.
            if (words.Length == 0 || !Command(words[0], words.Skip(1).ToArray()))
            {
                Console.WriteLine(Usage);
            }
        }
        catch (FormatException)
        {
            Console.WriteLine(Usage);
        }
        catch (IndexOutOfRangeException)
        {
            Console.WriteLine(Usage);
        }
        catch (System.Reflection.TargetInvocationException e)
        {
            // Only the inner exception is logged, the one the click handler itself threw.
            Debug.LogError(e.InnerException);
        }
    }

    private bool Command(string name, string[] args)
    {
        switch (name)
        {
            case "wait":
                Wait(Number(args[0]));
                return true;
            case "swipe":
                Swipe(new Vector3(Number(args[0]), Number(args[1]), 0), new Vector3(Number(args[2]), Number(args[3]), 0));
                return true;
            case "click":
                // The command needs exactly one word. An unknown name passes null to Click, which
                // returns false, so the usage is printed.
                return args.Length == 1 && Click(Buttons.TryGetValue(args[0], out var button) ? button : null, args[0]);
            case "item":
                // N is parsed as a float and then truncated: "2.9" gives 2.
                return Item(args[0], (int)Number(args[1]));
            case "hit":
                Hit(Number(args[0]));
                return true;
            case "wall":
                // When no ball is in flight, BallInFlight has already printed that, and ?. skips
                // the message.
                BallInFlight()?.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.FindGameObjectWithTag("Background")));
                return true;
            case "segment":
                // Each pass sends one trigger, so "segment 3" fires OnTriggerEnter2D three times.
                for (var i = 0; i < (int)Number(args[0]); i++)
                {
                    GameObject.FindObjectOfType<RouletteController>().gameObject.SendMessage("OnTriggerEnter2D", GameObject.Find("Pointer").GetComponent<Collider2D>());
                }
                return true;
            case "tap":
                // GameObject.Find returns only active objects, hence the message wording.
                var tapped = GameObject.Find(args[0]);
                Console.WriteLine(tapped == null ? "no active object " + args[0] : "tap " + args[0]);
                tapped?.SendMessage("OnMouseDown");
                return true;
            case "notify":
                // Each word is split at '=': "type=gift" gives the key type and the value gift. A
                // word without '=' has no a[1], and the IndexOutOfRangeException prints the usage.
                FirebaseMessaging.Deliver(args.Select(a => a.Split('=')).ToDictionary(a => a[0], a => a[1]));
                return true;
            case "answer":
                // The words are joined back with single spaces, so a button title of several words
                // still matches.
                if (!MNPopup.Answer(string.Join(" ", args)))
                {
                    Console.WriteLine("no open popup has the button " + string.Join(" ", args));
                }
                return true;
            case "show":
                Show();
                return true;
        }
        return false;
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    public void Wait(float seconds)
    {
        // The frame count is seconds times 60, rounded: 0.5 gives 30 frames and 0.01 gives 1.
        for (var i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Engine.Step(Frame);
        }
    }

    /// <summary>
    /// Pressed at the first point, dragged to the second on the next frame, then released.
    /// </summary>
    private static void Swipe(Vector3 from, Vector3 to)
    {
        // The swipe takes three frames: the press at the first point, the drag to the second, then
        // the release there.
        Input.Touch(from, true);
        Engine.Step(Frame);
        Input.Touch(to, true);
        Engine.Step(Frame);
        Input.Touch(to, false);
        Engine.Step(Frame);
    }

    /// <summary>
    /// Like a device, a button that is not interactable does nothing.
    /// </summary>
    private static bool Click(Button button, string name)
    {
        if (button == null)
        {
            return false;
        }
        if (!button.interactable)
        {
            Console.WriteLine(name + " is disabled");
            // Returning true marks the command as valid, so no usage is printed.
            return true;
        }
        button.onClick.Invoke();
        return true;
    }

    /// <summary>
    /// The customize list's button that shows that ball's or target's picture.
    /// </summary>
    private static bool Item(string kind, int number)
    {
        // The kind picks a sprite-name prefix and the number is appended: "item sball 2" looks for
        // "SBall_2".
        var pictures = new Dictionary<string, string> { { "ball", "Ball_" }, { "sball", "SBall_" }, { "objetive", "Objetive_" }, { "sobjetive", "SObjetive_" } };
        if (!pictures.ContainsKey(kind))
        {
            return false;
        }
        // "ball" and "sball" both end in "ball", so they search the ball list; the other two
        // search the target list.
        var list = GameObject.Find(kind.EndsWith("ball") ? "CustomizeBallList" : "CustomizeObjetiveList");
        // GetComponentsInChildren returns the button's own Image first, so [1] is its first child,
        // Picture. Only the first match is clicked.
        var buttons = list.GetComponentsInChildren<Button>().Where(b => b.GetComponentsInChildren<Image>()[1].sprite.name == pictures[kind] + number).ToArray();
        if (buttons.Length == 0)
        {
            Console.WriteLine("no " + pictures[kind] + number + " in the customize list");
            return true;
        }
        return Click(buttons[0], pictures[kind] + number);
    }

    private static GameObject BallInFlight()
    {
        var ball = GameObject.FindGameObjectsWithTag("Player").FirstOrDefault(b => b.GetComponent<BallController>().IsShooted);
        if (ball == null)
        {
            Console.WriteLine("no ball in flight");
        }
        return ball;
    }

    /// <summary>
    /// The ball in flight rises for a quarter of a second, as a real throw takes that long to
    /// reach the target; then the start lifts it above the target and lowers it onto the target
    /// DX right of its centre over two frames, and it falls into the target.
    /// </summary>
    private void Hit(float dx)
    {
        var ball = BallInFlight();
        if (ball == null)
        {
            return;
        }
        // A quarter of a second is 15 frames.
        Wait(0.25f);
        var target = GameObject.FindGameObjectWithTag("Objetive");
        // During the wait the ball may have been deactivated or the target removed.
        if (!ball.activeSelf || target == null)
        {
            Console.WriteLine("the ball is gone");
            return;
        }
        // With dx 0.3 and the target at (0, 3, 0), the ball goes to (0.3, 4, 0), then to (0.3, 3,
        // 0) one frame later. Then the trigger is sent directly.
        ball.transform.position = target.transform.position + new Vector3(dx, 1, 0);
        Engine.Step(Frame);
        ball.transform.position = target.transform.position + new Vector3(dx, 0, 0);
        Engine.Step(Frame);
        target.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
    }

    /// <summary>
    /// What the screen shows.
    /// </summary>
    private void Show()
    {
        // Only texts that are not empty are printed.
        foreach (var text in GameObject.FindObjectsOfType<Text>().Where(t => t.text != ""))
        {
            Console.WriteLine("text " + text.gameObject.name + ": " + text.text);
        }
        Console.WriteLine("disabled buttons: " + string.Join(" ", Buttons.Where(b => !b.Value.interactable).Select(b => b.Key)));
        // This guards the game-scene lines: the objects they look up by name are built only by
        // BuildGame.
        if (GameController.Instance != null)
        {
            var panels = new[] { "ResultPanel", "MenuPanel", "RoulettePanel", "CustomizePanel", "BuyStarsPanel" };
            Console.WriteLine("open panels: " + string.Join(" ", panels.Where(p => GameObject.Find(p).GetComponent<Animator>().GetBool(p == "ResultPanel" ? "Appear" : "Open"))));
            var watch = GameObject.Find("WatchImage").GetComponent<Image>();
            // The fills are printed with two decimals (0.5 shows as 0.50). A watch colour with
            // alpha 0 adds " (hidden)".
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "level bar {0:0.00}, watch {1:0.00}{2}", GameObject.Find("LevelBar").GetComponent<Image>().fillAmount,
                watch.fillAmount, watch.color.a == 0 ? " (hidden)" : ""));
            Console.WriteLine("stars " + GameData.Instance.Stars + ", score " + GameController.Instance.CurrentGameMode.LatestScore
                + ", mode " + GameData.Instance.CurrentMode + ", ball " + GameData.Instance.CurrentBall.ImageBall.name + ", target " + GameData.Instance.CurrentObjetive.ImageObjetive.name
                + ", sound button " + GameObject.Find("SoundButton").GetComponent<Image>().sprite.name);
        }
        // The title of the open popup, if any.
        if (MNPopup.Current != null)
        {
            Console.WriteLine("popup: " + MNPopup.Current.Title);
        }
    }
}
