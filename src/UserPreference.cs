/*
 * Session-wide options; ToggleTutorial flips whether tutorial triggers may show screens.
 */
using UnityEngine;

public static class UserPreference
{
    public static bool restartLevel = false;
    public static bool tutorialEnabled = true;

    public static void ToggleTutorial()
    {
        tutorialEnabled = !tutorialEnabled;
    }
}
