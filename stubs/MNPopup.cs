// Stand-in for the Mobile Native Popups plug-in (MNPopup, MNRateUsPopup): popups are printed and stay open until answered.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A native popup with a title, a message and buttons. Shown, it stays open until the player
/// answers it through <see cref="Answer"/>.
/// </summary>
public class MNPopup
{
    public delegate void MNPopupAction();

    private static List<MNPopup> open = new List<MNPopup>();

    private readonly List<KeyValuePair<string, MNPopupAction>> buttons = new List<KeyValuePair<string, MNPopupAction>>();
    private MNPopupAction dismissListener;

    public MNPopup(string title, string message)
    {
        Title = title;
        Message = message;
    }

    public string Title { get; }

    public string Message { get; }

    /// <summary>
    /// For the start and the tests only, not plug-in API: the most recently shown popup that is
    /// still open, or null.
    /// </summary>
    public static MNPopup Current
    {
        get { return open.LastOrDefault(); }
    }

    public void AddAction(string title, MNPopupAction action)
    {
        buttons.Add(new KeyValuePair<string, MNPopupAction>(title, action));
    }

    public void AddDismissListener(MNPopupAction action)
    {
        dismissListener += action;
    }

    public void Show()
    {
        open.Remove(this);
        open.Add(this);
        Console.WriteLine("[popup] " + Title + ": " + Message + "  " + string.Join(" ", buttons.Select(button => "[" + button.Key + "]")));
    }

    /// <summary>
    /// For the start and the tests only, not plug-in API: answers the most recently shown open
    /// popup. "dismiss" runs its dismiss listener; a button title runs that button's listener.
    /// The popup closes before the listener runs. False, with nothing changed, when no popup is
    /// open or the button is not on it.
    /// </summary>
    public static bool Answer(string button)
    {
        MNPopup popup = Current;
        if (popup == null)
        {
            return false;
        }
        MNPopupAction action;
        if (button == "dismiss")
        {
            action = popup.dismissListener;
        }
        else if (popup.buttons.Any(item => item.Key == button))
        {
            action = popup.buttons.First(item => item.Key == button).Value;
        }
        else
        {
            return false;
        }
        open.Remove(popup);
        Console.WriteLine("[popup] " + popup.Title + ": answered " + button);
        Run(action);
        return true;
    }

    /// <summary>
    /// Runs a listener, if there is one.
    /// </summary>
    protected static void Run(MNPopupAction action)
    {
        if (action != null)
        {
            action();
        }
    }
}

/// <summary>
/// The rate-us popup: a rate button, which opens the Android app page first, a decline button
/// and a remind button.
/// </summary>
public class MNRateUsPopup : MNPopup
{
    private string androidAppUrl;
    private MNPopupAction rateUsListener;
    private MNPopupAction declineListener;
    private MNPopupAction remindListener;

    public MNRateUsPopup(string title, string message, string rateText, string declineText, string remindText)
        : base(title, message)
    {
        AddAction(rateText, () =>
        {
            UnityEngine.Application.OpenURL(androidAppUrl);
            Run(rateUsListener);
        });
        AddAction(declineText, () => Run(declineListener));
        AddAction(remindText, () => Run(remindListener));
    }

    /// <summary>
    /// Kept for the iOS side, which the stand-in does not play: the rate button opens the Android app page.
    /// </summary>
    public void SetAppleId(string appleId)
    {
    }

    public void SetAndroidAppUrl(string url)
    {
        androidAppUrl = url;
    }

    public void AddRateUsListener(MNPopupAction action)
    {
        rateUsListener += action;
    }

    public void AddDeclineListener(MNPopupAction action)
    {
        declineListener += action;
    }

    public void AddRemindListener(MNPopupAction action)
    {
        remindListener += action;
    }
}
