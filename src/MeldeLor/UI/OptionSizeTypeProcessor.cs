/*
 * Switches the option root between a horizontal and a vertical layout group and sets how that
 * group stretches options for an OptionSizeType. Each option's own HorizontalLayoutGroup is then
 * reset to centered, fully controlled and expanded. SetSizeType is the entry point: the direction
 * chooses which group stays on the root, and the value chooses its force-expand flags.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 标签项大小类型处理器
    /// </summary>
    [System.Serializable]
    public class OptionSizeTypeProcessor
    {
        private readonly GameObject _optionRoot;

        private readonly TabControl _tabcontrol;
        /// <summary>
        /// 小标签类型处理器
        /// </summary>
        /// <param name="tabcontrol">标签控件</param>
        /// <param name="optionRoot">标签项的根节点</param>
        public OptionSizeTypeProcessor(TabControl tabcontrol, [NotNull] GameObject optionRoot)
        {
            if (optionRoot == null)
            {
                throw new ArgumentNullException("optionRoot");
            }
            _optionRoot = optionRoot;
            _tabcontrol = tabcontrol;
        }

        /// <summary>
        /// The root group is configured before the options. For example, Horizontal with
        /// FitOptionContext keeps a HorizontalLayoutGroup with width expansion off and height
        /// expansion on, then resets every option.
        /// </summary>
        public void SetSizeType(Direction direction, OptionSizeType value)
        {
            switch (direction)
            {
                case Direction.Horizontal:
                    OptionRootHorizontalGroup(value);
                    break;
                case Direction.Vertical:
                    OptionRootVerticalGroup(value);
                    break;
                default:
                    // Unknown directions throw before the root or any option is touched.
                    throw new ArgumentOutOfRangeException("direction", direction, null);
            }

            SetOptionSizeType();
        }

        /// <summary>
        /// The option must already carry a HorizontalLayoutGroup, such as the one OptionCreator
        /// adds; otherwise group is null and this throws.
        /// </summary>
        public void SetOptionSizeType(GameObject option)
        {
            var group = option.GetComponent<HorizontalLayoutGroup>();
            group.childAlignment = TextAnchor.MiddleCenter;
            group.childForceExpandHeight = true;
            group.childForceExpandWidth = true;
            group.childControlHeight = true;
            group.childControlWidth = true;
        }

        private void SetOptionSizeType()
        {
            // Only direct children of the root are treated as options.
            for (int i = 0; i < _optionRoot.transform.childCount; i++)
            {
                Transform child = _optionRoot.transform.GetChild(i);
                SetOptionSizeType(child.gameObject);
            }
        }

        /// <summary>
        /// The group is added only if missing, so repeated calls reuse one component; a group of
        /// the other direction is removed first, since a GameObject holds one layout group.
        /// </summary>
        private void OptionRootHorizontalGroup(OptionSizeType value)
        {
            var group = _optionRoot.GetComponent<HorizontalLayoutGroup>();
            if (group == null)
            {
                UnityEngine.Object.DestroyImmediate(_optionRoot.GetComponent<VerticalLayoutGroup>());
                group = _optionRoot.AddComponent<HorizontalLayoutGroup>();
            }
            // FitOptionContext and FitContainerSize set the same flags; only Constant also
            // stretches options along the row.
            switch (value)
            {
                case OptionSizeType.Constant:
                    group.childForceExpandWidth = true;
                    group.childForceExpandHeight = true;
                    break;
                case OptionSizeType.FitOptionContext:
                    group.childForceExpandWidth = false;
                    group.childForceExpandHeight = true;
                    break;
                case OptionSizeType.FitContainerSize:
                    group.childForceExpandWidth = false;
                    group.childForceExpandHeight = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value", value, null);
            }
        }

        /// <summary>
        /// Mirrors the horizontal case for a column: any HorizontalLayoutGroup is swapped for a
        /// VerticalLayoutGroup.
        /// </summary>
        private void OptionRootVerticalGroup(OptionSizeType value)
        {
            var group = _optionRoot.GetComponent<VerticalLayoutGroup>();
            if (group == null)
            {
                UnityEngine.Object.DestroyImmediate(_optionRoot.GetComponent<HorizontalLayoutGroup>());
                group = _optionRoot.AddComponent<VerticalLayoutGroup>();
            }
            // Here the roles swap: Constant expands both axes, while the other two values expand
            // only width, across the column.
            switch (value)
            {
                case OptionSizeType.Constant:
                    group.childForceExpandWidth = true;
                    group.childForceExpandHeight = true;
                    break;
                case OptionSizeType.FitOptionContext:
                    group.childForceExpandWidth = true;
                    group.childForceExpandHeight = false;
                    break;
                case OptionSizeType.FitContainerSize:
                    group.childForceExpandWidth = true;
                    group.childForceExpandHeight = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value", value, null);
            }
        }
    }
}
