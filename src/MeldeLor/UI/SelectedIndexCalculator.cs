using System;

namespace MeldeLor.UI
{
    /// <summary>
    /// 选中索引计算器：标签页增减后，求出仍然有效的选中索引
    /// </summary>
    [System.Serializable]
    public class SelectedIndexCalculator
    {
        /// <summary>
        /// A page inserted before the selected one pushes it back by one. A page inserted at the
        /// selected index takes its place and is shown, so the first page gives 0.
        /// </summary>
        public int GetNewIndexWhenAdd(int addedIndex, int currentIndex)
        {
            return addedIndex < currentIndex ? currentIndex + 1 : currentIndex;
        }

        /// <summary>
        /// A page removed before the selected one pulls it forward by one. When the selected page
        /// itself is removed, the nearest earlier page wins, or the new first page.
        /// </summary>
        public int GetNewIndexWhenSub(int removedIndex, int currentIndex)
        {
            if (removedIndex < currentIndex)
            {
                return currentIndex - 1;
            }

            return removedIndex == currentIndex ? Math.Max(0, currentIndex - 1) : currentIndex;
        }
    }
}
