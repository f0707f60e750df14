// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
namespace UnityEngine.UI
{
    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis)
        {
            LayoutPass.Measure(rect, axis, out float min, out _, out _);
            return min;
        }

        public static float GetPreferredSize(RectTransform rect, int axis)
        {
            LayoutPass.Measure(rect, axis, out _, out float preferred, out _);
            return preferred;
        }

        public static float GetFlexibleSize(RectTransform rect, int axis)
        {
            LayoutPass.Measure(rect, axis, out _, out _, out float flexible);
            return flexible;
        }

        public static float GetMinWidth(RectTransform rect) => GetMinSize(rect, 0);
        public static float GetPreferredWidth(RectTransform rect) => GetPreferredSize(rect, 0);
        public static float GetFlexibleWidth(RectTransform rect) => GetFlexibleSize(rect, 0);
        public static float GetMinHeight(RectTransform rect) => GetMinSize(rect, 1);
        public static float GetPreferredHeight(RectTransform rect) => GetPreferredSize(rect, 1);
        public static float GetFlexibleHeight(RectTransform rect) => GetFlexibleSize(rect, 1);
    }
}
