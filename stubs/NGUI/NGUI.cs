// Plain stand-in for the NGUI asset package (not served by any registry): panels and labels hold
// their alpha and text, TweenScale scales its transform while enabled, and a UIButton's onClick is
// wired by the scene and called by the host.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

public class UILabel : MonoBehaviour
{
    public string text = "";
    public float alpha = 1;
}

public class TweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public float duration = 1;
    float factor;

    public void ResetToBeginning()
    {
        factor = 0;
        transform.localScale = from;
    }

    void Update()
    {
        factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class UIButton : MonoBehaviour
{
    public System.Action onClick;
}
