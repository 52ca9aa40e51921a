// Stand-in for NGUI's TweenScale: while enabled, scales its transform from `from` to `to` over
// `duration` seconds, then turns itself off.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.zero;
    public float duration = 1f;
    float factor;

    void OnEnable()
    {
        factor = 0f;
    }

    void Update()
    {
        factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
        transform.localScale = Vector3.Lerp(from, to, factor);
        if (factor >= 1f) enabled = false;
    }
}
