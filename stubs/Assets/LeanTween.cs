// Stand-in for the LeanTween asset: moves a RectTransform to a point over time with the chosen ease.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only four of LeanTween's ease types exist here; every type but easeOutBack and easeInOutBack,
/// notUsed included, moves linearly.
/// </summary>
public enum LeanTweenType
{
    notUsed,
    linear,
    easeOutBack,
    easeInOutBack
}

public class LTDescr
{
    internal RectTransform target;
    internal Vector3 from, to;
    internal float time, passed;
    internal LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    internal float Eased(float t)
    {
        const float s = 1.70158f, s2 = s * 1.525f;
        switch (ease)
        {
            case LeanTweenType.easeOutBack:
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            case LeanTweenType.easeInOutBack:
                t *= 2f;
                if (t < 1f) return 0.5f * (t * t * ((s2 + 1f) * t - s2));
                t -= 2f;
                return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
            default:
                return t;
        }
    }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween runner;

    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        if (!runner)
        {
            tweens.Clear();
            var go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        var tween = new LTDescr { target = rectTrans, from = rectTrans.localPosition, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        foreach (LTDescr t in tweens.ToArray())
        {
            t.passed += Time.deltaTime;
            float f = t.time <= 0f ? 1f : Mathf.Clamp01(t.passed / t.time);
            if (t.target) t.target.localPosition = Vector3.LerpUnclamped(t.from, t.to, t.Eased(f));
            if (f >= 1f || !t.target) tweens.Remove(t);
        }
    }
}
