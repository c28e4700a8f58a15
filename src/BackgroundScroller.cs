/*
 * Finds every BackgroundScrollerPart below it once in Awake and drives them all from its own
 * Update, so the parts scroll in one pass in hierarchy order.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour {

    public float initialSpeed;
    public float rangeSpeed;

    BackgroundScrollerPart[] parts;

    void Awake ()
    {
        parts = GetComponentsInChildren<BackgroundScrollerPart>();
    }

    void Update ()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].OnUpdate ();
        }
    }

    public BackgroundScrollerPart[] GetScrollerParts ()
    {
        // Queries the hierarchy afresh on each call, unlike the array cached in Awake.
        return GetComponentsInChildren<BackgroundScrollerPart>();
    }
}
