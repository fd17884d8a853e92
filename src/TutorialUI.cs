using UnityEngine;
using UnityEngine.UI;

public class TutorialUI : MonoBehaviour {
    public GameObject basicControl;
    public GameObject missile;
    public GameObject cars;
    public GameObject okButton;

    private UIPanel tutPanel;

    void Awake()
    {
        tutPanel = gameObject.GetComponent<UIPanel>();
    }

    /// <summary>
    /// Hides every tutorial page each time the panel is re-enabled, and before each tutorial, as the
    /// panel stays enabled, so only the page chosen in ShowTutorial is visible.
    /// </summary>
    void OnEnable()
    {
        basicControl.SetActive(false);
        missile.SetActive(false);
        cars.SetActive(false);
        okButton.SetActive(false);
    }

    public void ShowTutorial(TutorialEnum tutEnum)
    {
        OnEnable();
        switch (tutEnum)
        {
            case TutorialEnum.BasicControl:
                basicControl.SetActive(true);
                break;
            case TutorialEnum.Missile:
                missile.SetActive(true);
                break;
            case TutorialEnum.Cars:
                cars.SetActive(true);
                break;
        }

        okButton.SetActive(true);

        // The fade runs frame by frame, not on scaled time, so it still plays while the game is
        // paused.
        UIManager.instance.FadePanelIndependent(tutPanel, FadeEnum.In, null);
        AudioManager.instance.Play2DSFX(SFX2DEnum.PopUp, 1, .7f);
    }

    public void CloseUI()
    {
        // The game resumes only after the fade-out finishes and the countdown runs.
        UIManager.instance.FadePanelIndependent(tutPanel, FadeEnum.Out, UIManager.instance.ShowCountdown);
        AudioManager.instance.Play2DSFX(SFX2DEnum.Button, 1, .7f);
    }
}
