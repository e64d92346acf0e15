/*
 * A lazily created singleton that builds and shows native popups. ShowRate opens a rate dialog
 * pointed at the iOS and Android rate URLs in Constants, with separate decline, remind and rate
 * callbacks. ShowMessage opens a one-button dialog whose single callback runs from the button or
 * on dismissal.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class MessageManager
{

    private static MessageManager _instance;

    public static MessageManager Build
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MessageManager();
            }
            return _instance;
        }
    }

    public void ShowRate(MNPopup.MNPopupAction ActionDecline, MNPopup.MNPopupAction ActionRemind, MNPopup.MNPopupAction ActionRateUs)
    {
        MNRateUsPopup popup = new MNRateUsPopup("Rate Us", "Did you like this Game? Please Rate Us!!!", "Rate Us", "No, Thanks", "Later");
        popup.SetAppleId(Constants.iOS_Rate_Url);
        popup.SetAndroidAppUrl(Constants.Android_Rate_Url);
        popup.AddDeclineListener(ActionDecline);
        popup.AddRemindListener(ActionRemind);
        popup.AddRateUsListener(ActionRateUs);
        // Dismissal calls ActionRemind, the same callback as the remind choice, so closing the
        // dialog is handled like "Later".
        popup.AddDismissListener(ActionRemind);
        popup.Show();
    }

    public void ShowMessage(string title, string description, string buttonText, MNPopup.MNPopupAction actionToClose = null)
    {
        MNPopup popup = new MNPopup(title, description);
        // A null callback becomes an empty lambda, so both the button and dismissal always get a
        // non-null action. The same callback is attached to both.
        popup.AddAction(buttonText, actionToClose == null ? () => { } : actionToClose);
        popup.AddDismissListener(actionToClose == null ? () => { } : actionToClose);
        popup.Show();
    }

}
