// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        [SerializeField] private RectOffset _padding = new RectOffset();
        [SerializeField] private TextAnchor _childAlignment = TextAnchor.UpperLeft;

        [NonSerialized] private List<RectTransform> _rectChildren;
        [NonSerialized] private Vector2 _totalMinSize;
        [NonSerialized] private Vector2 _totalPreferredSize;
        [NonSerialized] private Vector2 _totalFlexibleSize;

        public RectOffset padding
        {
            // A null value is replaced by an empty RectOffset here. Unity's setter stores the
            // value as given and marks the layout dirty.
            get => _padding ?? (_padding = new RectOffset());
            set => _padding = value ?? new RectOffset();
        }

        public TextAnchor childAlignment { get => _childAlignment; set => _childAlignment = value; }

        protected RectTransform rectTransform => transform as RectTransform;

        protected List<RectTransform> rectChildren => _rectChildren ?? (_rectChildren = new List<RectTransform>());

        public virtual float minWidth => GetTotalMinSize(0);
        public virtual float preferredWidth => GetTotalPreferredSize(0);
        public virtual float flexibleWidth => GetTotalFlexibleSize(0);
        public virtual float minHeight => GetTotalMinSize(1);
        public virtual float preferredHeight => GetTotalPreferredSize(1);
        public virtual float flexibleHeight => GetTotalFlexibleSize(1);
        public virtual int layoutPriority => 0;

        public virtual void CalculateLayoutInputHorizontal()
        {
            CollectChildren();
        }

        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        // Active RectTransform children not marked to be ignored, in sibling order.
        protected void CollectChildren()
        {
            List<RectTransform> children = rectChildren;
            children.Clear();
            Transform self = transform;
            for (int i = 0; i < self.childCount; i++)
            {
                RectTransform child = self.GetChild(i) as RectTransform;
                if (child == null || !child.gameObject.activeInHierarchy) continue;
                if (LayoutPass.IsIgnored(child.gameObject)) continue;
                children.Add(child);
            }
        }

        protected float GetTotalMinSize(int axis) => axis == 0 ? _totalMinSize.x : _totalMinSize.y;
        protected float GetTotalPreferredSize(int axis) => axis == 0 ? _totalPreferredSize.x : _totalPreferredSize.y;
        protected float GetTotalFlexibleSize(int axis) => axis == 0 ? _totalFlexibleSize.x : _totalFlexibleSize.y;

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            if (axis == 0)
            {
                _totalMinSize.x = totalMin;
                _totalPreferredSize.x = totalPreferred;
                _totalFlexibleSize.x = totalFlexible;
            }
            else
            {
                _totalMinSize.y = totalMin;
                _totalPreferredSize.y = totalPreferred;
                _totalFlexibleSize.y = totalFlexible;
            }
        }

        protected float GetAlignmentOnAxis(int axis)
        {
            int anchor = (int)childAlignment;
            return axis == 0 ? (anchor % 3) * 0.5f : (anchor / 3) * 0.5f;
        }

        protected float GetPadding(int axis) => axis == 0 ? padding.horizontal : padding.vertical;

        // Start of a block of the given size inside the padded rect, per childAlignment.
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float available = SizeOf(rectTransform, axis) - GetPadding(axis);
            float surplus = available - requiredSpaceWithoutPadding;
            float start = axis == 0 ? padding.left : padding.top;
            return start + surplus * GetAlignmentOnAxis(axis);
        }

        // Places the child from the left (x) or top (y) edge, keeping its current size.
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos)
        {
            if (rect == null) return;
            SetChildAlongAxis(rect, axis, pos, SizeOf(rect, axis));
        }

        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            // Unity's group also records the child's anchors, position and size as driven
            // properties through a DrivenRectTransformTracker. This stub only moves and sizes the
            // rect.
            rect.SetInsetAndSizeFromParentEdge(axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Top, pos, size);
        }

        internal static float SizeOf(RectTransform rect, int axis)
        {
            if (rect == null) return 0;
            Rect r = rect.rect;
            return axis == 0 ? r.width : r.height;
        }

        internal static float Clamp(float value, float min, float max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
    }
}
