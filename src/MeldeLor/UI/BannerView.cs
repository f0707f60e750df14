using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// The carousel's viewport. BannerManager lays the item copies out under it and reads these
    /// settings every frame.
    /// </summary>
    public class BannerView : MonoBehaviour
    {
        /// <summary>
        /// Seconds an item takes to glide to the centre.
        /// </summary>
        public float LerpDuration { get; set; } = 0.2f;

        public AxisType Axis { get; set; } = AxisType.Horizontal;

        public bool Loop { get; set; }

        /// <summary>
        /// Seconds an item stays at the centre before the loop brings in the next one.
        /// </summary>
        public float LoopStep { get; set; } = 3f;

        /// <summary>
        /// Gap between two neighbouring items along the axis.
        /// </summary>
        public int ItemOffset { get; set; }
    }
}
