// Stand-in for DOTween: linear tweens run by a hidden object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public enum Ease { InQuad, OutQuad }

public class Tweener
{
    internal float duration, delay, elapsed;
    internal Action<float> apply;

    /// <summary>
    /// The ease is ignored here, so every tween stays linear; DOTween itself applies the chosen
    /// easing curve.
    /// </summary>
    public Tweener SetEase (Ease ease) => this;
    public Tweener SetDelay (float delay) { this.delay = delay; return this; }
    public bool IsActive () => elapsed < delay + duration;
    public bool IsPlaying () => IsActive();
}

public class DOTween : MonoBehaviour
{
    static DOTween runner;
    List<Tweener> tweens = new();

    public static Tweener To (Func<float> getter, Action<float> setter, float endValue, float duration)
    {
        if (runner == null) DontDestroyOnLoad((runner = new GameObject("DOTween").AddComponent<DOTween>()).gameObject);
        float from = getter();
        runner.tweens.Add(new() { duration = duration, apply = t => setter(from + (endValue - from) * Math.Min(1, t / duration)) });
        return runner.tweens[^1];
    }

    public static Tweener To (Func<int> getter, Action<int> setter, int endValue, float duration) => To(() => getter(), x => setter((int)Math.Round(x)), endValue, duration);

    void Update ()
    {
        foreach (var t in tweens.ToArray())
            if ((t.elapsed += Time.deltaTime) >= t.delay)
            {
                t.apply(t.elapsed - t.delay);
                if (!t.IsActive()) tweens.Remove(t);
            }
    }
}

public static class ShortcutExtensions
{
    public static Tweener DOFade (this Image target, float endValue, float duration) => DOTween.To(() => target.color.a, a => target.color.a = a, endValue, duration);
    public static Tweener DOAnchorPosX (this RectTransform target, float endValue, float duration) => DOTween.To(() => target.anchoredPosition.x, x => target.anchoredPosition.x = x, endValue, duration);
}
