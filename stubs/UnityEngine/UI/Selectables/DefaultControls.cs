// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
namespace UnityEngine.UI
{
    public static class DefaultControls
    {
        /// <summary>
        /// Empty here, and every Create method ignores it, so no sprite is ever assigned. Unity's
        /// Resources carries sprites such as standard and background, which its factory methods put
        /// on the new images.
        /// </summary>
        public struct Resources
        {
        }

        private static readonly Color DefaultTextColor = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);

        public static GameObject CreateButton(Resources resources)
        {
            GameObject root = CreateUIObject("Button", new Vector2(160f, 30f));
            Image image = root.AddComponent<Image>();
            image.type = Image.Type.Sliced;
            Button button = root.AddComponent<Button>();
            button.targetGraphic = image;

            GameObject label = CreateUIObject("Text", Vector2.zero);
            label.transform.SetParent(root.transform, false);
            RectTransform rt = (RectTransform)label.transform;
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            rt.sizeDelta = Vector2.zero;
            rt.anchoredPosition = Vector2.zero;
            Text text = label.AddComponent<Text>();
            text.text = "Button";
            text.alignment = TextAnchor.MiddleCenter;
            text.color = DefaultTextColor;
            return root;
        }

        public static GameObject CreateImage(Resources resources)
        {
            GameObject root = CreateUIObject("Image", new Vector2(100f, 100f));
            root.AddComponent<Image>();
            return root;
        }

        public static GameObject CreateText(Resources resources)
        {
            GameObject root = CreateUIObject("Text", new Vector2(160f, 30f));
            Text text = root.AddComponent<Text>();
            text.text = "New Text";
            text.color = DefaultTextColor;
            return root;
        }

        private static GameObject CreateUIObject(string name, Vector2 size)
        {
            var go = new GameObject(name);
            RectTransform rt = go.AddComponent<RectTransform>();
            rt.sizeDelta = size;
            return go;
        }
    }
}
