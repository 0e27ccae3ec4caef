// Stand-in for Unity's UI components (UnityEngine.UI), not Unity itself: the members src/ calls.
// Art is not drawn: a Sprite is a blank placeholder with a name.

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string content = "";
        /// <summary>Null is kept as empty, as Unity's Text does.</summary>
        public string text { get { return content; } set { content = value ?? ""; } }
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    /// <summary>The button's own Image is its image; its click action belongs to the start's scene.</summary>
    public class Button : Component
    {
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Scrollbar : Component
    {
        float current;
        /// <summary>Kept within 0..1.</summary>
        public float value { get { return current; } set { current = value < 0 ? 0 : value > 1 ? 1 : value; } }
    }
}
