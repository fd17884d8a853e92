using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DeactiveSelf : MonoBehaviour {
    private Animation anim;

    public void InactiveThis()
    {
        // The Animation is looked up on each call, so the panel may gain or lose one at runtime.
        anim = GetComponent<Animation>();

        if (anim != null)
        {               
            StartCoroutine(PlayDisableAnim());
        }
        else
        {
            gameObject.SetActive(false);
        }

        // The click sound plays in both branches.
        AudioManager.instance.Play2DSFX(SFX2DEnum.Button, 1, .7f);
    }

    /// <summary>
    /// Plays the default clip backwards, waits for it, then restores the clip and turns the
    /// object off, as UIManager does for its panels.
    /// </summary>
    private IEnumerator PlayDisableAnim()
    {
        AnimationState state = anim[anim.clip.name].ReverseClip();
        anim.Play(anim.clip.name);
        yield return new WaitForSeconds(state.length);
        state.RestoreClip();
        gameObject.SetActive(false);
    }
}
