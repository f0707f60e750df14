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
    }
}
