// Stand-in for the engine's UI module (UnityEngine.UI): only the members that the game's scripts, the
// host and the tests call.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text = "";
        public Font font;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        public bool IsInteractable() => this.interactable;
    }

    public class ScrollRect : Component
    {
        public RectTransform content;
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();

        private float scrollWidth => this.content.rect.width - ((RectTransform)this.content.parent).rect.width;

        // 0 puts the content's left edge at the viewport's, 1 its right edge at the viewport's.
        public float horizontalNormalizedPosition
        {
            set
            {
                this.content.anchoredPosition = new Vector2(-value * this.scrollWidth, this.content.anchoredPosition.y);
                this.onValueChanged.Invoke(new Vector2(value, 0));
            }
        }
    }
}
