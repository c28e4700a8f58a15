/*
 * UI alpha helpers for GameObjects: one sets every CanvasRenderer under an object at once, and the
 * other fades each renderer over time with a DOTween tween driven from a coroutine.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public static class ExtensionMethods
{
    public static void SetAlphaRenderers(this GameObject gameObject, float alpha)
    {
        foreach (CanvasRenderer renderer in gameObject.GetComponentsInChildren<CanvasRenderer>())
        {
            renderer.SetAlpha(alpha);
        }
    }

    public static void FadeCanvasRenderers(this GameObject gameObject, float alpha, float duration, float delay, Ease ease)
    {
        CanvasRenderer[] renderers = gameObject.GetComponentsInChildren<CanvasRenderer>();

        for (int i = 0; i < renderers.Length; i++)
        {
            // The coroutines run on the first MonoBehaviour found on the object itself, so the
            // object needs one, and the fades stop if it is disabled.
            gameObject.GetComponent<MonoBehaviour>().StartCoroutine(Fading(renderers[i], alpha, duration, delay, ease));
        }
    }

    static IEnumerator Fading(CanvasRenderer renderer, float alpha, float duration, float delay, Ease ease)
    {
        yield return new WaitForSeconds(delay);
        // Alpha is read after the delay, so the fade starts from whatever value the renderer has
        // by then.
        float curAlpha = renderer.GetAlpha();
        Tweener t = DOTween.To(() => curAlpha, x => curAlpha = x, alpha, duration).SetEase(ease);

        while (t.IsActive() && t.IsPlaying())
        {
            renderer.SetAlpha(curAlpha);
            yield return null;
        }

        // Applies the tween's last value once more after it stops playing.
        renderer.SetAlpha(curAlpha);
    }

}
