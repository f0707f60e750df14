/*
 * Gives every option under an option root the same minimum size by writing each direct child's
 * LayoutElement. A null root is rejected at construction. A root destroyed later is reported by
 * SetOptionSize, because Unity's null comparison is true for destroyed objects.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 标签项大小处理器
    /// </summary>
    [System.Serializable]
    public class OptionSizeProcessor
    {
        private readonly GameObject _optionRoot;

        public OptionSizeProcessor([NotNull] GameObject optionRoot)
        {
            if (optionRoot == null)
            {
                throw new ArgumentNullException("optionRoot");
            }
            _optionRoot = optionRoot;
        }

        public void SetOptionSize(Vector2 size)
        {
            if (_optionRoot == null)
            {
                throw new NotSupportedException("标签项根节点被错误删除，无法获取尺寸");
            }

            for (int i = 0; i < _optionRoot.transform.childCount; i++)
            {
                // Every child needs a LayoutElement, as OptionCreator adds; a child without one
                // makes this line throw.
                var element = _optionRoot.transform.GetChild(i).GetComponent<LayoutElement>();
                element.minWidth = size.x;
                element.minHeight = size.y;
            }
        }
    }
}
