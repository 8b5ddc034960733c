// Stand-in for Unity's UI module: the Button and Text members the scripts call.
namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
    }

    public class Button : MonoBehaviour
    {
        private static readonly Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
        public ColorBlock colors = new ColorBlock { normalColor = white, highlightedColor = white };
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}
