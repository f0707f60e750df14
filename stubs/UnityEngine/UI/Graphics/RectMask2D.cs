// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Added only: no clipping.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour
    {
        protected RectMask2D()
        {
        }
    }
}
