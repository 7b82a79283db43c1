// Plain stand-in for Unity's UI (UnityEngine.UI), written to run the game's scripts here.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text;
        public int fontSize = 14;
        public TextAnchor alignment;

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { fontSize = fontSize, generationExtents = extents };
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class VerticalLayoutGroup : Component
    {
        public float spacing;
    }

    public class RectMask2D : Component
    {
        public Vector2Int softness;
    }

    public class Button : Component
    {
        /// <summary>
        /// A plain delegate in this stub, unlike Unity, whose onClick is a ButtonClickedEvent that
        /// listeners are added to.
        /// </summary>
        public Action onClick;
    }
}
