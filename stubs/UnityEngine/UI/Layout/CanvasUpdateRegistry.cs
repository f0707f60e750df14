// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
namespace UnityEngine.UI
{
    public class CanvasUpdateRegistry
    {
        protected CanvasUpdateRegistry()
        {
        }

        public static bool IsRebuildingLayout()
        {
            return LayoutPass.IsRunning;
        }
    }
}
