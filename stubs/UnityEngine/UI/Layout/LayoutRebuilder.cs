// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        // The layout pass runs over every active hierarchy each frame, so nothing is recorded here.
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
        }

        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            LayoutPass.Run(layoutRoot);
        }
    }
}
