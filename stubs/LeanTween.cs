// Stand-in for LeanTween: position and text-alpha tweens advanced each engine frame, delayed calls and cancelling.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only linear, easeSpring and easeInOutExpo are modelled; LeanTween's other ease types are missing
/// from this stub.
/// </summary>
public enum LeanTweenType { linear, easeSpring, easeInOutExpo }

public class LTDescr
{
    public Action onComplete;
    internal GameObject target; // null for a delayed call
    internal bool hasTarget, done;
    internal float time, passed;
    internal LeanTweenType ease;
    internal Action<float> apply;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }

    internal float Eased(float f)
    {
        if (f >= 1f) return 1f;
        switch (ease)
        {
            case LeanTweenType.easeInOutExpo:
                if (f <= 0f) return 0f;
                return f < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * f - 10) : 1f - 0.5f * (float)Math.Pow(2, 10 - 20 * f);
            case LeanTweenType.easeSpring: // overshoots the target, then settles on it
                return 1f - (float)(Math.Cos(f * Math.PI * 2.5) * (1 - f) * (1 - f));
            default: return f;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Engine.OnFrame += Update;
        Engine.OnReset += cancelAll;
    }

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        var d = new LTDescr { target = target, hasTarget = target != null, time = time, apply = apply };
        // A zero or negative time applies the end value at once, but onComplete still waits for
        // the next engine frame.
        if (time <= 0f && apply != null) apply(1f); // set at once; completes on the next frame
        tweens.Add(d);
        return d;
    }

    static LTDescr Axis(GameObject go, float to, float time, bool local, bool y)
    {
        Transform t = go.transform;
        Vector3 s = local ? t.localPosition : t.position;
        float from = y ? s.y : s.x;
        return Add(go, time, f =>
        {
            Vector3 p = local ? t.localPosition : t.position;
            float v = from + (to - from) * f;
            if (y) p.y = v; else p.x = v;
            if (local) t.localPosition = p; else t.position = p;
        });
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        Vector3 from = t.position;
        return Add(go, time, f => t.position = from + (to - from) * f);
    }

    public static LTDescr moveX(GameObject go, float to, float time) { return Axis(go, to, time, false, false); }
    public static LTDescr moveY(GameObject go, float to, float time) { return Axis(go, to, time, false, true); }
    public static LTDescr moveLocalX(GameObject go, float to, float time) { return Axis(go, to, time, true, false); }
    public static LTDescr moveLocalY(GameObject go, float to, float time) { return Axis(go, to, time, true, true); }

    public static LTDescr alphaText(RectTransform rect, float to, float time)
    {
        Text text = rect.gameObject.GetComponent<Text>();
        float from = text != null ? text.color.a : 0f;
        return Add(rect.gameObject, time, f =>
        {
            if (text == null) return;
            Color c = text.color;
            c.a = from + (to - from) * f;
            text.color = c;
        });
    }

    public static LTDescr delayedCall(float delay, Action action)
    {
        return Add(null, delay, null).setOnComplete(action);
    }

    public static void cancel(GameObject go)
    {
        tweens.RemoveAll(d => d.done = d.hasTarget && ReferenceEquals(d.target, go));
    }

    public static void cancelAll()
    {
        foreach (var d in tweens) d.done = true;
        tweens.Clear();
    }

    static void Update(float dt)
    {
        foreach (var d in tweens.ToArray())
        {
            if (d.done) continue;
            if (d.hasTarget && d.target == null) { d.done = true; tweens.Remove(d); continue; }
            d.passed += dt;
            float f = d.time <= 0f ? 1f : Math.Min(d.passed / d.time, 1f);
            if (d.apply != null) d.apply(d.Eased(f));
            if (f < 1f) continue;
            d.done = true;
            tweens.Remove(d);
            if (d.onComplete != null) d.onComplete();
        }
    }
}
