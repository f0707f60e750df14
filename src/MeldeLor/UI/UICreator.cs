using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Makes the bare objects the creators build on: a parentless root of a given size, or a child
    /// aligned under a parent.
    /// </summary>
    public static class UICreator
    {
        public static GameObject CreateUIElementRoot(string name, Vector2 size)
        {
            var root = new GameObject(name);
            var rectTransform = root.AddComponent<RectTransform>();
            rectTransform.sizeDelta = size;
            return root;
        }

        /// <summary>
        /// The child keeps the default size of a new RectTransform.
        /// </summary>
        public static GameObject CreateUIObject(string name, GameObject parent)
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            Utility.SetParentAndAlign(go, parent);
            return go;
        }

        public static GameObject CreateUIObject(string name, Transform parent, Vector2 size)
        {
            var go = CreateUIObject(name, parent.gameObject);
            go.GetComponent<RectTransform>().sizeDelta = size;
            return go;
        }

        /// <summary>
        /// Adds a Text with the default font and colour to go.
        /// </summary>
        internal static Text AddText(GameObject go, string content)
        {
            var text = go.AddComponent<Text>();
            text.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
            text.color = new Color(50f / 255f, 50f / 255f, 50f / 255f);
            text.text = content;
            return text;
        }

        /// <summary>
        /// Adds a sliced Image of the given colour to go.
        /// </summary>
        internal static Image AddSlicedImage(GameObject go, Color color)
        {
            var image = go.AddComponent<Image>();
            image.type = Image.Type.Sliced;
            image.color = color;
            return image;
        }

        /// <summary>
        /// A uGUI button named name under parent, showing caption (empty for a skin's icon).
        /// </summary>
        internal static GameObject CreateButton(string name, GameObject parent, string caption)
        {
            var go = new UguiButtonCreator().Create(parent);
            go.name = name;
            go.GetComponentInChildren<Text>().text = caption;
            return go;
        }

        /// <summary>
        /// An empty Text named name under parent, with the given alignment.
        /// </summary>
        internal static GameObject CreateText(string name, GameObject parent, TextAnchor alignment)
        {
            var go = CreateUIObject(name, parent);
            AddText(go, string.Empty).alignment = alignment;
            return go;
        }

        /// <summary>
        /// A bar as wide as parent, at the height y of it (0 bottom, 1 top), moved inwards by
        /// offset.
        /// </summary>
        internal static GameObject CreateBar(string name, GameObject parent, float y, float offset, float height)
        {
            var bar = CreateUIObject(name, parent);
            var rect = bar.GetComponent<RectTransform>();
            rect.anchorMin = new Vector2(0f, y);
            rect.anchorMax = new Vector2(1f, y);
            rect.pivot = new Vector2(0.5f, y);
            rect.anchoredPosition = new Vector2(0f, y > 0f ? -offset : offset);
            rect.sizeDelta = new Vector2(0f, height);
            return bar;
        }

        /// <summary>
        /// Pins go at anchor of its parent, its own same point at position from there.
        /// </summary>
        internal static void Place(GameObject go, Vector2 anchor, Vector2 position, Vector2 size)
        {
            var rect = go.GetComponent<RectTransform>();
            rect.anchorMin = rect.anchorMax = rect.pivot = anchor;
            rect.anchoredPosition = position;
            rect.sizeDelta = size;
        }

        /// <summary>
        /// Stretches rect over its parent with the given offsets.
        /// </summary>
        internal static void Stretch(RectTransform rect, Vector2 offsetMin, Vector2 offsetMax)
        {
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.offsetMin = offsetMin;
            rect.offsetMax = offsetMax;
        }
    }
}
