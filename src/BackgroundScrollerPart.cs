/*
 * Scrolls a pair of sprite tiles endlessly: both move each frame, and when the first has gone
 * fully off to the left it is placed after the second and the two swap roles.
 */
using UnityEngine;

public class BackgroundScrollerPart : MonoBehaviour {

    public float speed;

    Transform[] parts;
    float width;

    void Awake ()
    {
        parts = new Transform[transform.childCount];
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = transform.GetChild(i);
        }

        // Needs at least two children and a SpriteRenderer on the first; the second is butted
        // against its right edge.
        width = parts[0].GetComponent<SpriteRenderer>().bounds.size.x;
        parts[1].position = parts[0].position + new Vector3 (width, 0);
    }

    public void OnUpdate ()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].Translate (new Vector2 (Time.deltaTime * speed, 0), Space.World);
        }

        // With width 10, once the first tile passes x = -10 it jumps to the second's x + 10; only
        // the first two children take part in wrapping.
        if (parts[0].transform.position.x < -width)
        {
            Transform temp = parts[0];
            parts[0] = parts[1];
            temp.position = parts[0].position + new Vector3(width, 0);
            parts[1] = temp;
        }
    }
}
