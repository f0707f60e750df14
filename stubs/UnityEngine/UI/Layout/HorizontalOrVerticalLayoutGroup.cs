// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        /// <summary>
        /// Unity's group also has childScaleWidth, childScaleHeight and reverseArrangement, and its
        /// property setters mark the layout for rebuild. This stub has none of these, so child
        /// scale never changes the computed sizes and children are always placed in sibling order.
        /// </summary>
        [SerializeField] private float _spacing;
        [SerializeField] private bool _childForceExpandWidth = true;
        [SerializeField] private bool _childForceExpandHeight = true;
        [SerializeField] private bool _childControlWidth = true;
        [SerializeField] private bool _childControlHeight = true;

        public float spacing { get => _spacing; set => _spacing = value; }
        public bool childForceExpandWidth { get => _childForceExpandWidth; set => _childForceExpandWidth = value; }
        public bool childForceExpandHeight { get => _childForceExpandHeight; set => _childForceExpandHeight = value; }
        public bool childControlWidth { get => _childControlWidth; set => _childControlWidth = value; }
        public bool childControlHeight { get => _childControlHeight; set => _childControlHeight = value; }

        // Group inputs on one axis: summed along the layout direction, the largest child across it.
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float pad = GetPadding(axis);
            bool controlSize = axis == 0 ? _childControlWidth : _childControlHeight;
            bool forceExpand = axis == 0 ? _childForceExpandWidth : _childForceExpandHeight;
            bool across = isVertical ^ (axis == 1);
            List<RectTransform> children = rectChildren;

            float totalMin = pad;
            float totalPreferred = pad;
            float totalFlexible = 0;
            for (int i = 0; i < children.Count; i++)
            {
                GetChildSizes(children[i], axis, controlSize, forceExpand, out float min, out float preferred, out float flexible);
                if (across)
                {
                    totalMin = Math.Max(min + pad, totalMin);
                    totalPreferred = Math.Max(preferred + pad, totalPreferred);
                    totalFlexible = Math.Max(flexible, totalFlexible);
                }
                else
                {
                    totalMin += min + _spacing;
                    totalPreferred += preferred + _spacing;
                    totalFlexible += flexible;
                }
            }
            if (!across && children.Count > 0)
            {
                totalMin -= _spacing;
                totalPreferred -= _spacing;
            }
            totalPreferred = Math.Max(totalMin, totalPreferred);
            SetLayoutInputForAxis(totalMin, totalPreferred, totalFlexible, axis);
        }

        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float size = SizeOf(rectTransform, axis);
            bool controlSize = axis == 0 ? _childControlWidth : _childControlHeight;
            bool forceExpand = axis == 0 ? _childForceExpandWidth : _childForceExpandHeight;
            float alignment = GetAlignmentOnAxis(axis);
            bool across = isVertical ^ (axis == 1);
            List<RectTransform> children = new List<RectTransform>(rectChildren);

            if (across)
            {
                float innerSize = size - GetPadding(axis);
                foreach (RectTransform child in children)
                {
                    GetChildSizes(child, axis, controlSize, forceExpand, out float min, out float preferred, out float flexible);
                    float required = Clamp(innerSize, min, flexible > 0 ? size : preferred);
                    float start = GetStartOffset(axis, required);
                    if (controlSize)
                    {
                        SetChildAlongAxis(child, axis, start, required);
                    }
                    else
                    {
                        float offsetInCell = (required - SizeOf(child, axis)) * alignment;
                        SetChildAlongAxis(child, axis, start + offsetInCell);
                    }
                }
                return;
            }

            float pos = axis == 0 ? padding.left : padding.top;
            float totalMin = GetTotalMinSize(axis);
            float totalPreferred = GetTotalPreferredSize(axis);
            float totalFlexible = GetTotalFlexibleSize(axis);
            float flexibleMultiplier = 0;
            float surplus = size - totalPreferred;
            if (surplus > 0)
            {
                if (totalFlexible == 0)
                {
                    pos = GetStartOffset(axis, totalPreferred - GetPadding(axis));
                }
                else
                {
                    flexibleMultiplier = surplus / totalFlexible;
                }
            }
            float minMaxLerp = 0;
            if (totalMin != totalPreferred)
            {
                minMaxLerp = Clamp((size - totalMin) / (totalPreferred - totalMin), 0, 1);
            }

            foreach (RectTransform child in children)
            {
                GetChildSizes(child, axis, controlSize, forceExpand, out float min, out float preferred, out float flexible);
                float childSize = min + (preferred - min) * minMaxLerp + flexible * flexibleMultiplier;
                if (controlSize)
                {
                    SetChildAlongAxis(child, axis, pos, childSize);
                }
                else
                {
                    float offsetInCell = (childSize - SizeOf(child, axis)) * alignment;
                    SetChildAlongAxis(child, axis, pos + offsetInCell);
                }
                pos += childSize + _spacing;
            }
        }

        private static void GetChildSizes(RectTransform child, int axis, bool controlSize, bool forceExpand,
            out float min, out float preferred, out float flexible)
        {
            if (controlSize)
            {
                LayoutPass.GetInputs(child.gameObject, axis, out min, out preferred, out flexible);
            }
            else
            {
                // Unity reads child.sizeDelta on this axis here and in its offsetInCell steps.
                // This stub reads the rect's width or height instead, and the two agree only when
                // the child's anchors coincide on that axis.
                min = SizeOf(child, axis);
                preferred = min;
                flexible = 0;
            }
            if (forceExpand)
            {
                flexible = Math.Max(flexible, 1);
            }
        }
    }
}
