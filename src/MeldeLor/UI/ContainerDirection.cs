using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 内容区方向处理器：内容区在选项条旁边的尺寸
    /// </summary>
    [System.Serializable]
    public class ContainerDirection
    {
        [NotNull]
        private readonly GameObject _contextRoot;

        public ContainerDirection([NotNull] GameObject contextRoot)
        {
            if (contextRoot == null)
            {
                throw new ArgumentNullException("contextRoot");
            }

            _contextRoot = contextRoot;
        }

        /// <summary>
        /// The containers take the tab control's size less the strip's thickness across the strip:
        /// below a horizontal strip 304 x 160, beside a vertical one 264 x 200. The size is worked
        /// out afresh, so nothing of the previous direction is left to undo.
        /// </summary>
        public void SetDirection(Direction now, Direction previous)
        {
            var size = TabControlDefine.TabControlSize;
            size[1 - (int)now] -= TabControlDefine.OptionBarSize.y;

            _contextRoot.GetComponent<RectTransform>().sizeDelta = size;

            var layoutElement = _contextRoot.GetComponent<LayoutElement>();
            layoutElement.minWidth = size.x;
            layoutElement.minHeight = size.y;
        }
    }
}
