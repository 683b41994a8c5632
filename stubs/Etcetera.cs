// Stand-in for the Prime31 Etcetera plug-in's Android dialogs (EtceteraAndroid,
// EtceteraAndroidManager): it keeps and logs what the device would show (the alert, the last toast,
// the review request), and answerAlert lets a run press one of the shown alert's buttons, which
// closes it and raises alertButtonClickedEvent with that button's label.

using System;
using UnityEngine;

public static class EtceteraAndroid
{
    /// <summary>The shown alert (all null when none is shown).</summary>
    public static string alertTitle;
    public static string alertMessage;
    public static string alertPositiveButton;
    public static string alertNegativeButton;

    /// <summary>The last toast shown (null when none) and whether it was the short one.</summary>
    public static string lastToast;
    public static bool lastToastShortDuration;

    /// <summary>The last review request (title null when none was asked).</summary>
    public static string lastReviewTitle;
    public static string lastReviewMessage;
    public static string lastReviewAppId;
    public static bool lastReviewIsAmazon;

    /// <summary>How many times the review prompt memory was reset.</summary>
    public static int reviewResets;

    /// <summary>Shows an alert with two buttons; it stays shown until answerAlert.</summary>
    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        alertTitle = title;
        alertMessage = message;
        alertPositiveButton = positiveButton;
        alertNegativeButton = negativeButton;
        Debug.Log("Alert: " + title + " | " + message + " [" + positiveButton + "] [" + negativeButton + "]");
    }

    /// <summary>Shows a short message.</summary>
    public static void showToast(string text, bool useShortDuration)
    {
        lastToast = text;
        lastToastShortDuration = useShortDuration;
        Debug.Log("Toast: " + text);
    }

    /// <summary>Forgets that a review was asked, so the prompt may come again.</summary>
    public static void resetAskForReview()
    {
        reviewResets++;
        Debug.Log("Review: reset");
    }

    /// <summary>Asks the player to review the application now.</summary>
    public static void askForReviewNow(string title, string message, string appId, bool isAmazon)
    {
        lastReviewTitle = title;
        lastReviewMessage = message;
        lastReviewAppId = appId;
        lastReviewIsAmazon = isAmazon;
        Debug.Log("Review: " + title + " | " + message + " (" + appId + (isAmazon ? ", Amazon" : ", Google Play") + ")");
    }

    /// <summary>
    /// Stand-in extra: presses the shown alert's button with this label. The alert closes first,
    /// then alertButtonClickedEvent is raised with the label.
    /// </summary>
    public static void answerAlert(string buttonLabel)
    {
        if (alertTitle == null && alertMessage == null && alertPositiveButton == null && alertNegativeButton == null)
        {
            throw new InvalidOperationException("No alert is shown.");
        }
        if (buttonLabel != alertPositiveButton && buttonLabel != alertNegativeButton)
        {
            throw new ArgumentException("The shown alert has no button \"" + buttonLabel + "\".", "buttonLabel");
        }
        alertTitle = null;
        alertMessage = null;
        alertPositiveButton = null;
        alertNegativeButton = null;
        Debug.Log("Alert answered: [" + buttonLabel + "]");
        EtceteraAndroidManager.RaiseAlertButtonClicked(buttonLabel);
    }
}

public static class EtceteraAndroidManager
{
    /// <summary>Raised with the pressed button's label when an alert is answered.</summary>
    public static event Action<string> alertButtonClickedEvent;

    internal static void RaiseAlertButtonClicked(string buttonLabel)
    {
        Action<string> handlers = alertButtonClickedEvent;
        if (handlers != null)
        {
            handlers(buttonLabel);
        }
    }
}
