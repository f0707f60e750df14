/*
 * Draws a polyline as a UI mesh of quads. Changing the points, thickness, cap flag or join type
 * calls SetAllDirty, which also resizes the rect. On repaint, OnPopulateMesh makes one quad per
 * pair of neighbouring points, can add half-thickness caps at both ends, then reshapes the corners
 * and inserts join quads. The finished quads stay in _segments, and IsRaycastLocationValid
 * hit-tests against them. Line, a button, only forwards select and deselect to plain events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class Line : Button
    {

        public event Action SelectEvent;
        public event Action DeselectEvent;

        /// <summary>
        /// The base select handling runs first, then SelectEvent is raised; deselect follows the
        /// same order.
        /// </summary>
        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            OnSelectEvent();
        }


        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
            OnDeselectEvent();
        }

        void OnSelectEvent()
        {
            SelectEvent?.Invoke();
        }

        void OnDeselectEvent()
        {
            DeselectEvent?.Invoke();
        }
    }

    public class LineGraphic : MaskableGraphic, ICanvasRaycastFilter
    {
        private enum SegmentType
        {
            Start,
            Middle,
            End
        }

        /// <summary>
        /// Replacing the list through Points triggers a rebuild. Adding or removing entries in
        /// place does not, until something calls SetAllDirty.
        /// </summary>
        [SerializeField] private List<LinePoint> _points = new List<LinePoint>();
        [SerializeField] private float _thickness = 2;
        [SerializeField] private bool _needCap = false;
        [SerializeField] private LineJoinType _joinType = LineJoinType.Miter;

        // internal
        readonly List<UIVertex[]> _segments = new List<UIVertex[]>();

        // uvs
        static readonly Vector2 UvTopLeft = Vector2.zero;
        static readonly Vector2 UvBottomLeft = new Vector2(0, 1);
        static readonly Vector2 UvTopCenter = new Vector2(0.5f, 0);
        static readonly Vector2 UvBottomCenter = new Vector2(0.5f, 1);
        static readonly Vector2 UvTopRight = new Vector2(1, 0);
        static readonly Vector2 UvBottomRight = new Vector2(1, 1);

        /// <summary>
        /// Each table gives UVs for corners v1 to v4 from CreateLineSegment. The start cap spans u
        /// 0 to 0.5, middle quads stretch the centre column at u 0.5, and the end cap spans u 0.5
        /// to 1. v is 0 on the minus-normal side and 1 on the plus-normal side.
        /// </summary>
        static readonly Vector2[] StartUvs = new[] { UvTopLeft, UvBottomLeft, UvBottomCenter, UvTopCenter };
        static readonly Vector2[] MiddleUvs = new[] { UvTopCenter, UvBottomCenter, UvBottomCenter, UvTopCenter };
        static readonly Vector2[] EndUvs = new[] { UvTopCenter, UvBottomCenter, UvBottomRight, UvTopRight };

        // based on angle
        const float MinMiterJoin = 15 * Mathf.PI / 180;
        /// <summary>
        /// These limits are in radians and are compared with the angle at a joint. Below 15 degrees
        /// a miter falls back to bevel; below 30 degrees a bevel leaves the corners unmoved.
        /// </summary>
        const float MinBevelNiceJoin = 30 * Mathf.PI / 180;

        public List<LinePoint> Points
        {
            get => _points;
            set
            {
                if (_points == value) return;
                _points = value;
                SetAllDirty();
            }
        }

        public float Thickness
        {
            get => _thickness;
            set
            {
                if (_thickness == value) return;
                _thickness = value;
                SetAllDirty();
            }
        }

        public bool Needcap
        {
            get => _needCap;
            set
            {
                if (_needCap == value) return;
                _needCap = value;
                SetAllDirty();
            }
        }

        public LineJoinType JoinType
        {
            get => _joinType;
            set
            {
                if (_joinType == value) return;
                _joinType = value;
                SetAllDirty();
            }
        }

        /// <summary>
        /// A point is accepted when it falls inside any built quad, joins and caps included. Before
        /// the first mesh build, _segments is empty and nothing is hit.
        /// </summary>
        public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            if (_segments.Count == 0) return false;
            
            var isInside = RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, eventCamera,
                out var local)
                && _segments.Any(segment => !IsOutside(segment, local));
            return isInside;
        }

        // 调用参数改变时，需要重新编译要渲染的图形。
        public override void SetAllDirty()
        {
            // 必须要调用base方法。
            base.SetAllDirty();

            ResizeSizeDeltaToCoverLine();
        }

        /// <summary>
        /// Sizes the rect symmetrically about the local origin, out to the farthest point on each
        /// axis plus half the thickness. Example: points (-10, 5) and (20, -3) with thickness 2
        /// give half-width 20 + 1 = 21 and half-height 5 + 1 = 6, so sizeDelta becomes (42, 12).
        /// </summary>
        private void ResizeSizeDeltaToCoverLine()
        {
            if (_points == null) return;
            if (Points.Count == 0)
            {
                rectTransform.sizeDelta = Vector2.zero;
                return;
            }

            Vector2 minPoint = Vector2.one * float.MaxValue, maxPoint = Vector2.one * float.MinValue;
            foreach (var point in _points)
            {
                minPoint = Vector2.Min(minPoint, point.Point);
                maxPoint = Vector2.Max(maxPoint, point.Point);
            }
            var width = Mathf.Max(Mathf.Abs(minPoint.x), Mathf.Abs(maxPoint.x)) + Thickness / 2;
            var height = Mathf.Max(Mathf.Abs(minPoint.y), Mathf.Abs(maxPoint.y)) + Thickness / 2;
            rectTransform.sizeDelta = new Vector2(width, height) * 2;
        }

        // OnPopulateMesh为绘制函数，当需要重绘的时候，unity会调用此方法.
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            if (_points == null) return;
            vh.Clear();
            // Rebuilds _segments before the quads are copied into the mesh; hit testing reads the
            // same list.
            GetFinalLineSegments(_points);

            foreach (var segment in _segments)
            {
                vh.AddUIVertexQuad(segment);
            }
        }

        /// <summary>
        /// For each pair of neighbouring quads, the inner and outer edges shift by offset =
        /// thickness / (2 * tan(angle / 2)) so that they meet. Example: thickness 2 and a 90-degree
        /// turn give 2 / (2 * 1) = 1. Between a cap and its collinear segment the angle is 180
        /// degrees and the offset is near zero.
        /// </summary>
        void GetFinalLineSegments(IList<LinePoint> points)
        {
            _segments.Clear();
            var segments = GetLineSegmentsWithoutJoint(points);
            
            // create joins
            for (int i = 0; i < segments.Count; i++)
            {
                var segment = segments[i];
                if (i < segments.Count - 1)
                {
                    var next = segments[i + 1];
                    // Because v2 = start + n and v3 = end + n, this is start minus end, pointing
                    // back along the current quad. nextPos points forward along the next quad, so
                    // their angle is the inner angle at the shared point.
                    var pos = segment[1].position - segment[2].position;
                    // next - cur点
                    var nextPos = next[2].position - next[1].position;
                    // 计算出segment和next连线的角度大小
                    var currentAngle = Vector2.Angle(pos, nextPos) * Mathf.Deg2Rad;
                    // The sign of the cross product shows which way the turn bends, and so in
                    // which direction along the current quad the corners move.
                    var cross = Mathf.Sign(Vector3.Cross(pos.normalized, nextPos.normalized).z);

                    var offset = Thickness / (2 * Mathf.Tan(currentAngle / 2));

                    // this is new cur right
                    var start = segment[2].position - pos.normalized * offset * cross;
                    // next left
                    var end = segment[3].position + pos.normalized * offset * cross;

                    var type = JoinType;
                    if (type == LineJoinType.Miter)
                    {
                        // A miter moves both shared corners only when the shift fits within half
                        // of each quad and the corner is not too sharp; otherwise the joint is
                        // handled as a bevel.
                        if (offset < pos.magnitude / 2 && offset < nextPos.magnitude / 2 && currentAngle > MinMiterJoin)
                        {
                            segment[2].position = start;
                            segment[3].position = end;
                            next[0].position = end;
                            next[1].position = start;
                        }else type = LineJoinType.Bevel;
                    }
                    if(type == LineJoinType.Bevel)
                    {
                        if (offset < pos.magnitude / 2 && offset < nextPos.magnitude / 2 && currentAngle > MinBevelNiceJoin)
                        {
                            // A bevel moves only the pair of corners on the side chosen by the
                            // sign of cross; the join quad bridges the rest.
                            if(cross < 0)
                            {
                                segment[2].position = start;
                                next[1].position = start;
                            }
                            else
                            {
                                segment[3].position = end;
                                next[0].position = end;
                            }
                        }
                        // UIVertex is a struct, so the join copies the corners as they stand after
                        // any move. It is added ahead of the current segment.
                        UIVertex[] join = new[] { segment[2], segment[3], next[0], next[1] };
                        _segments.Add(join);
                    }

                }
                _segments.Add(segments[i]);
            }
        }

        List<UIVertex[]> GetLineSegmentsWithoutJoint(IList<LinePoint> points)
        {
            List<UIVertex[]> segments = new List<UIVertex[]>();

            // Fewer than two points produce no quads. With caps on, the start cap comes before the
            // first quad and the end cap after the last; with exactly two points both are added in
            // the same iteration.
            for (int i = 1; i < points.Count; i++)
            {
                var start = points[i - 1].Point;
                var end = points[i].Point;
                start = new Vector2(start.x * 1 + 0, start.y * 1 + 0);
                end = new Vector2(end.x * 1 + 0, end.y * 1 + 0);

                if (Needcap && i == 1) segments.Add(CreateLineCap(start, end, SegmentType.Start));
                segments.Add(CreateLineSegment(start, end, SegmentType.Middle));
                if (Needcap && i == points.Count - 1) segments.Add(CreateLineCap(start, end, SegmentType.End));
            }

            return segments;
        }

        UIVertex[] CreateLineCap(Vector2 start, Vector2 end, SegmentType type)
        {
            switch (type)
            {
                case SegmentType.Start:
                    // The cap reaches half the thickness behind the start. Example: start (0, 0),
                    // end (10, 0), thickness 2 give a cap from (-1, 0) to (0, 0).
                    var capStart = start - (end - start).normalized * _thickness / 2;
                    return CreateLineSegment(capStart, start, SegmentType.Start);

                case SegmentType.End:
                    var capEnd = end + (end - start).normalized * _thickness / 2;
                    return CreateLineSegment(end, capEnd, SegmentType.End);

                default: throw new ArgumentOutOfRangeException("type:" + type);
            }
        }

        UIVertex[] CreateLineSegment(Vector2 start, Vector2 end, SegmentType type)
        {
            var uvs = MiddleUvs;
            if (type == SegmentType.Start) uvs = StartUvs;
            else if (type == SegmentType.End) uvs = EndUvs;

            // The normal is the direction turned a quarter counter-clockwise. Example: (0, 0) to
            // (10, 0) with thickness 2 gives corners (0, -1), (0, 1), (10, 1), (10, -1).
            // Coincident points give a zero normal and a zero-width quad.
            Vector2 normal = new Vector2(start.y - end.y, end.x - start.x).normalized;
            Vector2 offset = normal * _thickness / 2;
            var v1 = start - offset;
            var v2 = start + offset;
            var v3 = end + offset;
            var v4 = end - offset;

            var points = new[] { v1, v2, v3, v4 };
            UIVertex[] vertexs = new UIVertex[4];

            // creat uiversory
            for (int i = 0; i < points.Length; i++)
            {
                var v = UIVertex.simpleVert;
                v.color = color;
                v.position = points[i];
                v.uv0 = uvs[i];
                vertexs[i] = v;
            }

            return vertexs;
        }

        // UGUI代码，判断点击对象
        static bool IsOutside(UIVertex[] verts, Vector2 test)
        {
            // This is an even-odd crossing test: a horizontal ray from the point flips result at
            // each edge it crosses, so an odd count means inside. The return value is negated, so
            // true means outside.
            float testX = test.x, testY = test.y;
            bool result = false;
            for (int i = 0, j = verts.Length - 1; i < verts.Length; j = i++)
            {
                Vector3 posJ = verts[j].position, posI = verts[i].position;
                if (((posI.y > testY) != (posJ.y > testY)) && (testX < (posJ.x - posI.x) * (testY - posI.y) / (posJ.y - posI.y) + posI.x)) result = !result;
            }
            return !result;
        }
    }
}
