/*
 * Drives the game's UI panels, labels and transitions, and relays button presses to LevelMaster
 * and AudioManager. EnablePanel is the single switch for panel visibility: it hides all eight
 * listed panels and then shows the requested ones, so each screen change must name every panel
 * that should stay visible. Transitions chain through coroutines. A panel's clip plays in reverse
 * before the next screen appears, and fades step alpha each frame and then invoke a callback.
 * Resuming runs a fade-out, then the countdown, then LevelMaster.ResumeGame. The missile count and
 * cooldown flag live in StaticVariables.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public enum FadeEnum
{
    In,
    Out
}

/// <summary>
/// Handles the UI drawing
/// </summary>
public class UIManager : MonoBehaviour {
    #region Singleton
    private static UIManager _instance;
    /// <summary>
    /// Looked up with FindObjectOfType on first access and then cached; if no UIManager exists, the
    /// field stays null and every access searches again.
    /// </summary>
    public static UIManager instance
    {
        get
        {
            // if no instance exists of UIManager
            if (_instance == null)
            {
                // find the object
                _instance = FindObjectOfType<UIManager>();
            }
            // return the correct instance
            return _instance;
        }
    }
    #endregion

    #region Panels
    [Header("Panels")]
    public UIPanel scorePanel;
    public UIPanel inventoryPanel;
    public UIPanel startScreenPanel;
    public UIPanel deathScreenPanel;
    public UIPanel pauseScreenPanel;
    public UIPanel countDownPanel;
    /// <summary>
    /// Not one of the panels that EnablePanel hides; its visibility goes through TutorialUI and the
    /// fades.
    /// </summary>
    public TutorialUI tutUI;
    public UIPanel highScorePanel;
    public UIPanel overlayAllPanel;
    #endregion

    #region Labels
    [Header("Labels")]
    [Header("Score Labels")]
    public UILabel scoreLabel;    
    public UILabel coinLabel;
    public UILabel multLabel;
    [Header("Dead Labels")]
    public UILabel deadLabel;
    [Header("CountDownLabels")]
    public UILabel countDownLabel;
    [Header("Inventory Labels")]
    public UILabel totalMissileLabel;
    [Header("HighScore Labels")]
    public UILabel highScoreLabel;
    public UILabel coinsLabel;
    public UILabel yourScore;
    #endregion

    #region Sprites
    [Header("Sprites")]
    public TweenScale cooldownSprite;
    #endregion

    private CharacterInteraction charInterScript;

    /// <summary>
    /// Only the start screen is visible when the scene loads.
    /// </summary>
    private void Awake()
    {
        EnablePanel(startScreenPanel);
    }

    private void Start()
    {
        // Requires an object tagged Player that has a CharacterInteraction component, which
        // MissileClicked uses.
        charInterScript = GameObject.FindWithTag("Player").GetComponent<CharacterInteraction>();

        #region cooldown sprite
        // The cooldown tween stays hidden and stopped until a missile is fired.
        cooldownSprite.gameObject.SetActive(false);
        cooldownSprite.enabled = false;
        #endregion
    }

    #region UI Score Data
    public void UpdateScoreData(float score, int coin, uint multiplier)
    {
        // The score is rounded down, so 57.8 reads 57; the multiplier reads like x3.
        scoreLabel.text = Mathf.FloorToInt(score).ToString();
        coinLabel.text = coin.ToString();
        multLabel.text = "x" + multiplier;
    }
    #endregion

    #region Missile
    public void MissileClicked()
    {
        // Both the count and the cooldown flag must allow a shot, so presses during the cooldown
        // do nothing.
        if (StaticVariables.totalMissile > 0 && StaticVariables.canShootMissile)
        {
            charInterScript.ShootHomingMissile();
            StaticVariables.totalMissile--;
            GetMissilePowerup();

            StartCoroutine(MissileCooldown());
        }
    }

    private IEnumerator MissileCooldown()
    {
        // Rewinds the tween and stretches it over the cooldown, so the sprite's scale animation
        // ends just as firing is allowed again.
        cooldownSprite.ResetToBeginning();
        cooldownSprite.duration = StaticVariables.missileCooldown;
        cooldownSprite.gameObject.SetActive(true);
        cooldownSprite.enabled = true;

        StaticVariables.canShootMissile = false;
        // WaitForSeconds uses scaled time, so the cooldown does not count down while
        // Time.timeScale is zero.
        yield return new WaitForSeconds(StaticVariables.missileCooldown);

        cooldownSprite.gameObject.SetActive(false);
        cooldownSprite.enabled = false;

        StaticVariables.canShootMissile = true;
    }

    public void GetMissilePowerup()
    {
        totalMissileLabel.text = StaticVariables.totalMissile.ToString();
    }
    #endregion

    #region Start Level
    public void StartLevel()
    {
        AudioManager.instance.Play2DSFX(SFX2DEnum.StartButton, 1, .7f);
        LevelMaster.instance.StartLevel();
        // The two trailing panels select the params overload, which shows score and inventory
        // after StartScreenAnim has played backwards on the start screen.
        StartCoroutine(EnablePanelCo("StartScreenAnim", new UIPanel[] { startScreenPanel }, scorePanel, inventoryPanel));
    }

    public void SkipStartPage()
    {
        // Goes straight to the in-game panels with no reverse animation.
        EnablePanel(scorePanel, inventoryPanel);
    }
    #endregion

    #region Show Dead Screen
    public void ShowDeadScreen()
    {
        // The cast truncates the score, so 123.9 shows as 123.
        deadLabel.text = "Score: " + (int)StaticVariables.score +
            "\nCoins: " + StaticVariables.totalCoinCollected;

        EnablePanel(deathScreenPanel);
        // EnablePanel has just activated the panel, so its Animation can play the default clip.
        deathScreenPanel.GetComponent<Animation>().Play();
    }
    #endregion

    #region Tutorials
    public void ShowTutorialScreen(TutorialEnum tutEnum)
    {
        tutUI.ShowTutorial(tutEnum);
    }
    #endregion

    #region Show Overlay
    public void ShowOverlayAll()
    {
        StartCoroutine(ShowOverlayAllCo());
    }

    private IEnumerator ShowOverlayAllCo()
    {
        EnablePanel(overlayAllPanel);
        yield return new WaitForSeconds(overlayAllPanel.GetComponent<Animation>().clip.length);
        LevelMaster.instance.RestartLevel();
    }
    #endregion

    #region Start CountDown
    public void ShowCountdown()
    {
        StartCoroutine(ShowingCountdown());
    }

    /// <summary>
    /// Counts from continueTime (3) down to 1, then shows GO!. Timing uses realtimeSinceStartup and
    /// per-frame yields instead of WaitForSeconds, so the countdown advances even when
    /// Time.timeScale is zero.
    /// </summary>
    private IEnumerator ShowingCountdown()
    {
        EnablePanel(scorePanel, inventoryPanel, countDownPanel);
        countDownLabel.alpha = 1;

        for (int i = StaticVariables.continueTime; i > 0; i--)
        {
            countDownLabel.text = i.ToString();
            countDownLabel.transform.localScale = Vector3.one;
            AudioManager.instance.Play2DSFX(SFX2DEnum.Tick, 1, .7f);
            float nextRefreshTime = Time.realtimeSinceStartup + 1.0f;
            while (Time.realtimeSinceStartup < nextRefreshTime)
            {
                // Each frame the digit grows by 0.015 of its size, and the scale resets to 1 for
                // every new digit.
                countDownLabel.transform.localScale += Vector3.one * .015f;
                yield return null;
            }
        }
        // The game resumes as GO! appears, not after it fades.
        LevelMaster.instance.ResumeGame();

        float continueTime = Time.realtimeSinceStartup + 1.0f;
        countDownLabel.text = "GO!";
        AudioManager.instance.Play2DSFX(SFX2DEnum.Tick, 1.2f, 1);
        while (Time.realtimeSinceStartup < continueTime)
        {
            countDownLabel.transform.localScale += Vector3.one * .015f;
            // Alpha falls by 0.015 per frame, so at 60 frames per second the label ends near 0.1
            // before the panel is hidden.
            countDownLabel.alpha -= .015f;
            yield return null;
        }

        countDownPanel.gameObject.SetActive(false);
    }
    #endregion

    #region High Score Screen
    public void RegisterHighScoreToUI()
    {
        string scoreText = string.Empty;
        string coinText = string.Empty;
        string yourScoreText = string.Empty;

        // Always builds maxDataSaved (3) rows, and entries beyond a list's length print 0: a
        // scoreList of [120.7] gives 1. 120, 2. 0, 3. 0.
        for (int i = 0; i < StaticVariables.maxDataSaved; i++)
        {

            if (i < StaticVariables.scoreList.Count)
            {
                scoreText += (i + 1) + ". " + (int)StaticVariables.scoreList[i] + "\n";
            }
            else
            {
                scoreText += (i + 1) + ". " + 0 + "\n";
            }
            if (i < StaticVariables.coinsList.Count)
            {
                coinText += (i + 1) + ". " + StaticVariables.coinsList[i] + "\n";
            }
            else
            {
                coinText += (i + 1) + ". " + 0 + "\n";
            }
        }

        yourScoreText = "Your last score is\n" +
            "Score: " + (int)StaticVariables.score + "\n" +
            "Coins: " + StaticVariables.totalCoinCollected;

        highScoreLabel.text = scoreText;
        coinsLabel.text = coinText;
        yourScore.text = yourScoreText;
    }
    #endregion

    #region Pause, Resume, Restart & High Score
    public void PauseButtonPressed()
    {
        LevelMaster.instance.PauseGame();
        // Hides the in-game panels and leaves only the pause screen, which then fades in from
        // alpha 0.
        EnablePanel(pauseScreenPanel);
        FadePanelIndependent(pauseScreenPanel, FadeEnum.In, null);
        AudioManager.instance.Play2DSFX(SFX2DEnum.Button, 1, .7f);
    }

    public void ResumeButtonPressed()
    {
        // ShowCountdown runs after the fade-out and re-enables the in-game panels, so play resumes
        // only after the countdown.
        FadePanelIndependent(pauseScreenPanel, FadeEnum.Out, ShowCountdown);
        AudioManager.instance.Play2DSFX(SFX2DEnum.Button, 1, .7f);
    }

    public void RestartButtonPressed()
    {
        // The method group converts to VoidVoidDelegate, which selects the overload that restarts
        // the level once the death screen's reverse animation ends. The overlay is shown in the
        // meantime.
        StartCoroutine(EnablePanelCo("DeathScreenAnim", new UIPanel[] { deathScreenPanel }, LevelMaster.instance.RestartLevel));
        overlayAllPanel.gameObject.SetActive(true);
        AudioManager.instance.Play2DSFX(SFX2DEnum.Button, 1, .7f);
    }
    public void QuitButtonPressed()
    {
        LevelMaster.instance.QuitGame();
        AudioManager.instance.Play2DSFX(SFX2DEnum.Button, 1, .7f);
    }

    public void HighScoreButtonPressed()
    {
        RegisterHighScoreToUI();
        // Activated directly rather than through EnablePanel, so panels that are already open stay
        // visible.
        highScorePanel.gameObject.SetActive(true);
        AudioManager.instance.Play2DSFX(SFX2DEnum.Button, 1, .7f);
    }

    public void EnableTutorialPressed()
    {
        UserPreference.ToggleTutorial();
    }
    #endregion

    #region Enable Panel Coroutine
    private IEnumerator EnablePanelCo(string animName, UIPanel[] disabledPanels, params UIPanel[] panels)
    {
        // Waits for every reverse animation to finish before switching panels.
        yield return StartCoroutine(PlayDisableAnimation(animName, disabledPanels));
        //start showing the next panel

        EnablePanel(panels);
    }

    private IEnumerator EnablePanelCo(string animName, UIPanel[] disabledPanels, VoidVoidDelegate del)
    {
        yield return StartCoroutine(PlayDisableAnimation(animName, disabledPanels));
        if (del != null)
            del();
    }

    private IEnumerator PlayDisableAnimation(string animName, UIPanel[] disabledPanels)
    {
        List<AnimationState> animStateList = new List<AnimationState>();
        float animLength = 0;
        // Reverse playback runs at double speed, so a 1 second clip takes 0.5 seconds.
        float animSpeedMult = 2; 

        //start rewinding animation
        foreach (UIPanel p in disabledPanels)
        {
            Animation anim = p.GetComponent<Animation>();

            // Panels without an Animation are skipped; if none has one, animLength stays 0 and the
            // wait is zero seconds.
            if (anim != null)
            {
                animStateList.Add(anim[animName]);
                if (anim[animName].length > animLength)
                {
                    animLength = anim[animName].length;
                }
                anim[animName].ReverseClip();
                anim[animName].speed *= animSpeedMult;
                anim.Play(animName);
            }
        }

        // Waits for the longest clip: lengths of 1.0 and 0.6 give a wait of 0.5 seconds.
        yield return new WaitForSeconds(animLength / animSpeedMult);

        //reset the animation state
        foreach (AnimationState state in animStateList)
            state.RestoreClip();
    }

    //Enable and Disable all Panel
    private void EnablePanel(params UIPanel[] panels)
    {
        // Hides every managed panel first so that only the arguments end up visible; a call with
        // no arguments hides them all.
        startScreenPanel.gameObject.SetActive(false);
        scorePanel.gameObject.SetActive(false);
        inventoryPanel.gameObject.SetActive(false);
        deathScreenPanel.gameObject.SetActive(false);
        pauseScreenPanel.gameObject.SetActive(false);
        countDownPanel.gameObject.SetActive(false);
        highScorePanel.gameObject.SetActive(false);
        overlayAllPanel.gameObject.SetActive(false);

        foreach (UIPanel panel in panels)
        {
            panel.gameObject.SetActive(true);
        }
    }
    #endregion

    #region Fade Panel
    public void FadePanelIndependent(UIPanel panel, FadeEnum fadeEnum, VoidVoidDelegate del)
    {
        StartCoroutine(FadeIndependent(panel, fadeEnum, del));
    }

    private IEnumerator FadeIndependent(UIPanel panel, FadeEnum fadeEnum, VoidVoidDelegate del)
    {
        switch (fadeEnum)
        {
            case FadeEnum.In:
                // A fade starts from fully hidden or fully shown, whatever the panel's current
                // alpha.
                panel.alpha = 0;
                break;
            case FadeEnum.Out:
                panel.alpha = 1;
                AudioManager.instance.Play2DSFX(SFX2DEnum.FadeOut, 1, .7f);
                break;
        }
        
        float absoluteDeltaAlpha = 0;
        float alphaIncrement = .05f;

        // Steps alpha by 0.05 per frame for about 20 frames. The fade counts frames rather than
        // time, so it also runs while Time.timeScale is zero.
        while (absoluteDeltaAlpha < 1)
        {
            switch (fadeEnum)
            {
                case FadeEnum.In:
                    panel.alpha += alphaIncrement;
                    break;
                case FadeEnum.Out:
                    panel.alpha -= alphaIncrement;
                    break;
            }
            absoluteDeltaAlpha += alphaIncrement;
            yield return null;
        }

        // The callback runs only after the fade completes; a null delegate simply ends the fade.
        if (del != null)
            del();
    }
    #endregion

    /// <summary>
    /// Callback type for the end of a fade or transition, matching parameterless void methods such
    /// as ShowCountdown.
    /// </summary>
    public delegate void VoidVoidDelegate();
}
