// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using UnityEngine.StandIn;

namespace UnityEngine
{
    // P = parent rect (zero without a RectTransform parent):
    // rect.size = sizeDelta + P.size * (anchorMax - anchorMin); rect.position = -pivot * rect.size;
    // localPosition.xy = P.min + P.size * (anchorMin + (anchorMax - anchorMin) * pivot) + anchoredPosition.
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

        private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 _pivot = new Vector2(0.5f, 0.5f);
        private Vector2 _anchoredPosition;
        private float _z;
        private Vector2 _sizeDelta = new Vector2(100f, 100f);
        private Vector2 _lastSize;

        internal RectTransform()
        {
        }

        public Vector2 anchorMin
        {
            get => _anchorMin;
            set => Changed(_anchorMin = value);
        }

        public Vector2 anchorMax
        {
            get => _anchorMax;
            set => Changed(_anchorMax = value);
        }

        public Vector2 pivot
        {
            get => _pivot;
            set => Changed(_pivot = value);
        }

        public Vector2 sizeDelta
        {
            get => _sizeDelta;
            set => Changed(_sizeDelta = value);
        }

        public Vector2 anchoredPosition
        {
            get => _anchoredPosition;
            set => Changed(_anchoredPosition = value);
        }

        public Vector3 anchoredPosition3D
        {
            get => new Vector3(_anchoredPosition.x, _anchoredPosition.y, _z);
            set
            {
                _z = value.z;
                Changed(_anchoredPosition = new Vector2(value.x, value.y));
            }
        }

        public Vector2 offsetMin
        {
            get => _anchoredPosition - _sizeDelta * _pivot;
            set
            {
                var max = offsetMax;
                _sizeDelta = max - value;
                Changed(_anchoredPosition = value + _sizeDelta * _pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => _anchoredPosition + _sizeDelta * (Vector2.one - _pivot);
            set
            {
                var min = offsetMin;
                _sizeDelta = value - min;
                Changed(_anchoredPosition = min + _sizeDelta * _pivot);
            }
        }

        public Rect rect
        {
            get
            {
                var s = Size();
                return new Rect(-_pivot.x * s.x, -_pivot.y * s.y, s.x, s.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            var sd = _sizeDelta;
            sd[i] = size - ParentSize()[i] * (_anchorMax[i] - _anchorMin[i]);
            sizeDelta = sd;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int i = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            _anchorMin[i] = end ? 1f : 0f;
            _anchorMax[i] = end ? 1f : 0f;
            _sizeDelta[i] = size;
            _anchoredPosition[i] = end ? -inset - size * (1f - _pivot[i]) : inset + size * _pivot[i];
            Changed(_anchoredPosition);
        }

        internal Vector2 Size() => _sizeDelta + ParentSize() * (_anchorMax - _anchorMin);

        private Vector2 ParentSize() => _parent is RectTransform p ? p.Size() : Vector2.zero;

        private Vector2 AnchorReference()
        {
            if (!(_parent is RectTransform p))
            {
                return Vector2.zero;
            }
            var ps = p.Size();
            return -p._pivot * ps + ps * (_anchorMin + (_anchorMax - _anchorMin) * _pivot);
        }

        internal override Vector3 GetLocalPosition()
        {
            var r = AnchorReference() + _anchoredPosition;
            return new Vector3(r.x, r.y, _z);
        }

        internal override void SetLocalPosition(Vector3 value)
        {
            _anchoredPosition = new Vector2(value.x, value.y) - AnchorReference();
            _z = value.z;
        }

        private void Changed(Vector2 _)
        {
            hasChanged = true;
            CheckSize();
        }

        internal void SyncSize() => _lastSize = Size();

        // OnRectTransformDimensionsChange on a real size change, then the children (stretched ones follow).
        internal void CheckSize()
        {
            var s = Size();
            if (s == _lastSize || IsDead)
            {
                return;
            }
            _lastSize = s;
            Engine.NotifyDimensionsChanged(_engineGo);
            foreach (var child in _children.ToArray())
            {
                if (child is RectTransform crt && ReferenceEquals(crt._parent, this))
                {
                    crt.CheckSize();
                }
            }
        }
    }
}
