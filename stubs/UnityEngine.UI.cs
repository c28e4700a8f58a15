// Stand-in for UnityEngine.UI: components hold what they show.
namespace UnityEngine.UI;

public class Image : MonoBehaviour
{
    float fill = 1;
    public Color color = new(1, 1, 1, 1);
    public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0, 1); }
}

public class Text : MonoBehaviour { public string text; }

public class Button : MonoBehaviour
{
    public bool interactable = true;
    /// <summary>
    /// Nothing here invokes onClick, whereas Unity's Button fires it on click or submit.
    /// </summary>
    public Events.UnityEvent onClick = new();
}

public class Toggle : MonoBehaviour { public bool isOn; }
