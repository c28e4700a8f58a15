/*
 * Fades an image's alpha to 0 when opening or to 1 when closing, over duration seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Transition : MonoBehaviour
{
    public Image image;
    public float duration = .5f;

    public void DoTransition (bool open)
    {
        image.DOFade(open ? 0 : 1, duration);
    }
}
