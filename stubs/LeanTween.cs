// Working replacement of the LeanTween plug-in, written from the game's calls: tweens advance in the
// Update of one LeanTween behaviour on a kept object made at first use, in scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only these five values exist here, while the plug-in's LeanTweenType has many more, such as
/// easeInQuad and clamp.
/// </summary>
public enum LeanTweenType { linear, easeInOutBack, easeOutSine, easeOutQuad, pingPong }

public class LTDescr
{
    internal GameObject target;
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal bool dead;
    readonly float time;
    readonly Func<Action<float>> begin;
    Action<float> apply;
    float delay, passed;
    bool pingPong, back;
    LeanTweenType ease;

    internal LTDescr(GameObject target, float time, Func<Action<float>> begin)
    {
        this.target = target;
        this.time = time;
        this.begin = begin;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setLoopType(LeanTweenType loopType) { pingPong = loopType == LeanTweenType.pingPong; return this; }

    // Advances by dt; true when the tween has ended.
    internal bool Step(float dt)
    {
        delay -= dt;
        if (delay > 0) return false;
        dt = Math.Min(dt, -delay);
        delay = 0;
        apply ??= begin();
        passed += dt;
        float t = time <= 0 ? 1 : Math.Min(1, passed / time);
        apply(Ease(back ? 1 - t : t));
        if (t < 1) return false;
        if (!pingPong) return true;
        back = !back;
        passed = 0;
        return false;
    }

    float Ease(float t)
    {
        const float c1 = 1.70158f, c2 = c1 * 1.525f;
        switch (ease)
        {
            case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInOutBack:
                return t < 0.5f
                    ? (2 * t) * (2 * t) * ((c2 + 1) * 2 * t - c2) / 2
                    : ((2 * t - 2) * (2 * t - 2) * ((c2 + 1) * (t * 2 - 2) + c2) + 2) / 2;
            default: return t;
        }
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    readonly List<LTDescr> tweens = new List<LTDescr>();

    void Update()
    {
        foreach (var tween in tweens.ToList())
        {
            if (tween.dead) continue;
            if (!tween.target) tween.dead = true;
            else if (tween.Step(Time.deltaTime))
            {
                tween.dead = true;
                tween.onComplete?.Invoke();
            }
        }
        tweens.RemoveAll(t => t.dead);
    }

    static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
    {
        if (!runner)
        {
            var holder = new GameObject("LeanTween");
            DontDestroyOnLoad(holder);
            runner = holder.AddComponent<LeanTween>();
        }
        var tween = new LTDescr(target, time, begin);
        runner.tweens.Add(tween);
        return tween;
    }

    static float Lerp(float a, float b, float t) => a + (b - a) * t;

    static Color Fade(Color c, float alpha) => new Color(c.r, c.g, c.b, alpha);

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr tween = null;
        return tween = Add(gameObject, time, () => t => tween.onUpdate?.Invoke(Lerp(from, to, t)));
    }

    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        var graphic = rectTransform.GetComponent<Graphic>();
        return Add(rectTransform.gameObject, time, () => { float a = graphic.color.a; return t => graphic.color = Fade(graphic.color, Lerp(a, to, t)); });
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        var sprite = gameObject.GetComponent<SpriteRenderer>();
        return Add(gameObject, time, () => { float a = sprite.color.a; return t => sprite.color = Fade(sprite.color, Lerp(a, to, t)); });
    }

    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        var sprite = gameObject.GetComponent<SpriteRenderer>();
        return Add(gameObject, time, () =>
        {
            var a = sprite.color;
            return t => sprite.color = new Color(Lerp(a.r, to.r, t), Lerp(a.g, to.g, t), Lerp(a.b, to.b, t), Lerp(a.a, to.a, t));
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        var transform = gameObject.transform;
        return Add(gameObject, time, () => { var a = transform.localScale; return t => transform.localScale = a + (to - a) * t; });
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        var transform = gameObject.transform;
        return Add(gameObject, time, () => { var a = transform.position; return t => transform.position = a + (to - a) * t; });
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        var transform = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            float a = transform.position.y;
            return t => { var p = transform.position; p.y = Lerp(a, to, t); transform.position = p; };
        });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        var transform = gameObject.transform;
        return Add(gameObject, time, () => { float a = transform.localPosition.x; return t => transform.localPosition.x = Lerp(a, to, t); });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        var transform = gameObject.transform;
        return Add(gameObject, time, () => { float a = transform.localPosition.y; return t => transform.localPosition.y = Lerp(a, to, t); });
    }

    // Cancelled tweens end without their completion callback.
    public static void cancel(GameObject gameObject)
    {
        if (runner) foreach (var tween in runner.tweens.Where(t => t.target == gameObject)) tween.dead = true;
    }

    public static void cancelAll()
    {
        if (runner) foreach (var tween in runner.tweens) tween.dead = true;
    }
}
