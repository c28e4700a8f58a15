/*
 * Polls Escape each frame, which Unity also raises for the Android back button, and fires the
 * events assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonBackEscape : MonoBehaviour
{
    public UnityEvent events;

    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            events.Invoke ();
        }
    }
}
