// Stand-in for the Unity engine's UI module (UnityEngine.UI): Text and Image, with no layout to draw.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>Clamped to [0, 1], as the engine does.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }

        /// <summary>Sizes the image to its sprite; there is no layout here to change.</summary>
        public void SetNativeSize()
        {
        }
    }
}

namespace UnityEngine.UI.Extensions
{
}

namespace UnityEngine.EventSystems
{
}
