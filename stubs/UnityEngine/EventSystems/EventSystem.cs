// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
namespace UnityEngine.EventSystems
{
    /// <summary>No input module runs in a console: <see cref="current"/> is always null; the host drives events through UnityEngine.StandIn.Pointer.</summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current
        {
            get { return null; }
        }
    }
}
