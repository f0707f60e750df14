using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Frame border graphic. BorderSize holds the four edges' widths as left, bottom, right, top;
    /// FrameBodySizeFitter insets the frame's body by them.
    /// </summary>
    public class FrameBorder : MaskableGraphic, IFrameBorder
    {
        public enum BorderImageTypeEnum
        {
            Sliced,
            Tiled
        }

        [SerializeField] private BorderImageTypeEnum _borderImageType = BorderImageTypeEnum.Sliced;

        [SerializeField] private Vector4 _borderSize = Vector4.zero;

        [SerializeField] private float _pixelsPerUnit = 1;

        public float pixelsPerUnit
        {
            get { return _pixelsPerUnit; }
        }

        public BorderImageTypeEnum BorderImageType
        {
            get { return _borderImageType; }
        }

        public Vector4 BorderSize
        {
            get { return _borderSize; }
            set
            {
                _borderSize = value;
                SetAllDirty();
            }
        }

        public Rect PixelAdjustedRect
        {
            get { return GetPixelAdjustedRect(); }
        }

        public Rect PixelRect
        {
            get { return rectTransform.rect; }
        }
    }
}
