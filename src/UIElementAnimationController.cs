/*
 * Slides a UI element into place each time it is enabled. It snaps to startPos, waits startWait
 * seconds, then eases its RectTransform to moveToPos over speed seconds, so a larger speed means a
 * slower move.
 */
using UnityEngine;

public class UIElementAnimationController : MonoBehaviour
{
    public LeanTweenType type = LeanTweenType.easeOutBack;
    public Vector3 startPos;
    public Vector3 moveToPos;
    public float startWait;
    public float speed = 0.1f;

    void OnEnable()
    {
        GetComponent<RectTransform>().anchoredPosition = startPos;
        Invoke("animateElement", startWait);
    }

    void animateElement()
    {
        LeanTween.move(GetComponent<RectTransform>(), moveToPos, speed).setEase(type);
    }
}
