// Stand-in for LeanTween: value tweens (float and Color, linear as LeanTween's default) and delayed calls with their update and complete callbacks, advanced on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject owner;
    internal float duration, elapsed;
    internal Action<float> step; // takes the fraction done, 0..1
    internal Action<float> onUpdate;
    internal Action onComplete;

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int lastFrame;

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        var d = new LTDescr();
        d.step = k => d.onUpdate?.Invoke(from + (to - from) * k);
        return Add(d, gameObject, time);
    }

    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time) =>
        Add(new LTDescr { step = k => callOnUpdate(new Color(
            from.r + (to.r - from.r) * k, from.g + (to.g - from.g) * k, from.b + (to.b - from.b) * k, from.a + (to.a - from.a) * k)) },
            gameObject, time);

    public static LTDescr delayedCall(float delayTime, Action callback) => Add(new LTDescr { onComplete = callback }, null, delayTime);

    static LTDescr Add(LTDescr d, GameObject owner, float time)
    {
        if (Time.frameCount < lastFrame) tweens.Clear(); // the host reset the engine: its tweens went with it
        lastFrame = Time.frameCount;
        EngineHost.Frame -= Update;
        EngineHost.Frame += Update;
        d.owner = owner;
        d.duration = time;
        tweens.Add(d);
        return d;
    }

    static void Update()
    {
        lastFrame = Time.frameCount;
        foreach (var d in tweens.ToArray())
        {
            // A tween whose object was destroyed is dropped, as LeanTween does.
            if (!ReferenceEquals(d.owner, null) && !d.owner) { tweens.Remove(d); continue; }
            try
            {
                d.elapsed = Math.Min(d.duration, d.elapsed + Time.deltaTime);
                d.step?.Invoke(d.duration > 0f ? d.elapsed / d.duration : 1f);
                if (d.elapsed < d.duration) continue;
                tweens.Remove(d);
                d.onComplete?.Invoke();
            }
            catch (Exception e) { tweens.Remove(d); Debug.LogException(e); }
        }
    }
}
