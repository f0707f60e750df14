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

        /// <summary>
        /// The frame's body: the rect inset by BorderSize.
        /// </summary>
        private Rect Body
        {
            get
            {
                Rect r = GetPixelAdjustedRect();
                return Rect.MinMaxRect(r.xMin + _borderSize.x, r.yMin + _borderSize.y, r.xMax - _borderSize.z, r.yMax - _borderSize.w);
            }
        }

        /// <summary>
        /// Draws the four border strips, left, bottom, right and top, in the colour; the body stays
        /// clear.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = GetPixelAdjustedRect();
            Rect body = Body;
            AddQuad(vh, Rect.MinMaxRect(r.xMin, r.yMin, body.xMin, r.yMax));
            AddQuad(vh, Rect.MinMaxRect(body.xMin, r.yMin, body.xMax, body.yMin));
            AddQuad(vh, Rect.MinMaxRect(body.xMax, r.yMin, r.xMax, r.yMax));
            AddQuad(vh, Rect.MinMaxRect(body.xMin, body.yMax, body.xMax, r.yMax));
        }

        private void AddQuad(VertexHelper vh, Rect quad)
        {
            int first = vh.currentVertCount;
            vh.AddVert(new Vector3(quad.xMin, quad.yMin), color, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(quad.xMin, quad.yMax), color, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(quad.xMax, quad.yMax), color, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(quad.xMax, quad.yMin), color, new Vector2(1f, 0f));
            vh.AddTriangle(first, first + 1, first + 2);
            vh.AddTriangle(first + 2, first + 3, first);
        }

        /// <summary>
        /// Only the strips are hit; a point over the body is not.
        /// </summary>
        public override bool Raycast(Vector2 sp, Camera eventCamera)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, sp, eventCamera, out var local);
            Rect body = Body;
            bool inBody = local.x >= body.xMin && local.x < body.xMax && local.y >= body.yMin && local.y < body.yMax;
            return !inBody && base.Raycast(sp, eventCamera);
        }
    }
}
