// Stand-in for TextMesh Pro and RTL TextMesh Pro: text kept as given.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
        public void SetText (string text) => this.text = text;
    }
}

namespace RTLTMPro
{
    public class RTLTextMeshPro : TMPro.TextMeshProUGUI { }
}
