/*
 * When the player enters this trigger with tutorials on, shows a tutorial screen that has not been
 * shown yet, then marks it as shown and pauses the game.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    public TutorialEnum tutEnum;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") && UserPreference.tutorialEnabled && !StaticMethods.CheckTriggerTutorial(tutEnum))
        {
            UIManager.instance.ShowTutorialScreen(tutEnum);
            StaticMethods.HasTriggerTutorial(tutEnum);
            LevelMaster.instance.PauseGame();
        }
    }
}
