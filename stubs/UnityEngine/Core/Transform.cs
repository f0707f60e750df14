// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    // Rotation is handled about z only; scale per axis.
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public int childCount => _children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= _children.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            }
            return _children[index];
        }

        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();

        public bool hasChanged { get; set; } = true;

        public Vector3 localPosition
        {
            get => GetLocalPosition();
            set
            {
                SetLocalPosition(value);
                hasChanged = true;
            }
        }

        internal virtual Vector3 GetLocalPosition() => _localPosition;

        internal virtual void SetLocalPosition(Vector3 value) => _localPosition = value;

        public Quaternion localRotation
        {
            get => _localRotation;
            set
            {
                _localRotation = value;
                hasChanged = true;
            }
        }

        public Vector3 localScale
        {
            get => _localScale;
            set
            {
                _localScale = value;
                hasChanged = true;
            }
        }

        public Vector3 position
        {
            get => ReferenceEquals(_parent, null) ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = ReferenceEquals(_parent, null) ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => ReferenceEquals(_parent, null) ? _localRotation : FromAngle(WorldAngle());
            set
            {
                float parentAngle = ReferenceEquals(_parent, null) ? 0f : _parent.WorldAngle();
                localRotation = parentAngle == 0f ? value : FromAngle(AngleOf(value) - parentAngle);
            }
        }

        public Vector3 eulerAngles
        {
            get
            {
                // x and y always come out 0 here and there is no setter, unlike Unity, whose
                // eulerAngles holds all three axes and can be assigned.
                float a = WorldAngle() % 360f;
                return new Vector3(0f, 0f, a < 0f ? a + 360f : a);
            }
        }

        /// <summary>
        /// Only the z and w parts are read, so any tilt about x or y is dropped, while Unity keeps
        /// full 3D rotations; for example, FromAngle(90) gives z≈0.707 and w≈0.707, and AngleOf
        /// reads back 90.
        /// </summary>
        internal static float AngleOf(Quaternion q) => (float)(2.0 * Math.Atan2(q.z, q.w) * 180.0 / Math.PI);

        internal static Quaternion FromAngle(float degrees)
        {
            double h = degrees * Math.PI / 360.0;
            return new Quaternion(0f, 0f, (float)Math.Sin(h), (float)Math.Cos(h));
        }

        internal float WorldAngle() => AngleOf(_localRotation) + (ReferenceEquals(_parent, null) ? 0f : _parent.WorldAngle());

        internal Vector3 LossyScale()
        {
            var p = ReferenceEquals(_parent, null) ? Vector3.one : _parent.LossyScale();
            return new Vector3(_localScale.x * p.x, _localScale.y * p.y, _localScale.z * p.z);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            // Each level rotates only in the xy plane and passes z through scaled, unlike Unity's
            // full rotation; for example, point (1,0,0) with scale 2 and angle 90 gives (0,2)
            // before localPosition is added.
            var r = Rotate(point.x * _localScale.x, point.y * _localScale.y, AngleOf(_localRotation));
            var lp = localPosition;
            var result = new Vector3(lp.x + r.x, lp.y + r.y, lp.z + point.z * _localScale.z);
            return ReferenceEquals(_parent, null) ? result : _parent.TransformPoint(result);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var q = ReferenceEquals(_parent, null) ? point : _parent.InverseTransformPoint(point);
            var lp = localPosition;
            var r = Rotate(q.x - lp.x, q.y - lp.y, -AngleOf(_localRotation));
            return new Vector3(Div(r.x, _localScale.x), Div(r.y, _localScale.y), Div(q.z - lp.z, _localScale.z));
        }

        private static Vector2 Rotate(float x, float y, float degrees)
        {
            if (degrees == 0f)
            {
                return new Vector2(x, y);
            }
            double r = degrees * Math.PI / 180.0, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector2((float)(x * c - y * s), (float)(x * s + y * c));
        }

        internal static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, _parent) || IsDead)
            {
                return;
            }
            for (var p = parent; !ReferenceEquals(p, null); p = p._parent)
            {
                if (ReferenceEquals(p, this))
                {
                    Debug.LogWarning("Cannot make " + name + " a child of its own descendant.");
                    return;
                }
            }
            bool wasActive = _engineGo.activeInHierarchy;
            var worldPos = position;
            float worldAngle = WorldAngle();
            var lossy = LossyScale();
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (worldPositionStays)
            {
                KeepWorldPose(worldPos, worldAngle, lossy);
            }
            hasChanged = true;
            (this as RectTransform)?.CheckSize();
            if (_engineGo.activeInHierarchy != wasActive)
            {
                Engine.RefreshTree(_engineGo);
            }
        }

        internal void KeepWorldPose(Vector3 worldPos, float worldAngle, Vector3 lossy)
        {
            float parentAngle = ReferenceEquals(_parent, null) ? 0f : _parent.WorldAngle();
            if (AngleOf(_localRotation) != worldAngle - parentAngle)
            {
                _localRotation = FromAngle(worldAngle - parentAngle);
            }
            var ps = ReferenceEquals(_parent, null) ? Vector3.one : _parent.LossyScale();
            _localScale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
            position = worldPos;
        }

        // Direct children per '/' segment, inactive included; same-named siblings are each tried.
        public Transform Find(string n) => n == null ? null : FindPath(this, n.Split('/'), 0);

        private static Transform FindPath(Transform t, string[] parts, int i)
        {
            if (i == parts.Length)
            {
                return t;
            }
            foreach (var child in t._children)
            {
                var found = child.name == parts[i] ? FindPath(child, parts, i + 1) : null;
                if (!ReferenceEquals(found, null))
                {
                    return found;
                }
            }
            return null;
        }

        public int GetSiblingIndex()
        {
            return ReferenceEquals(_parent, null) ? Math.Max(0, ((List<GameObject>)Engine.Roots).IndexOf(_engineGo)) : _parent._children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place in this stub, while Unity reorders it among the
            // scene's root objects.
            if (ReferenceEquals(_parent, null))
            {
                return;
            }
            var list = _parent._children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
            hasChanged = true;
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
    }
}
