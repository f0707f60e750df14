/*
 * Flattens a tree into display order: a pre-order walk of the root's descendants that keeps a node
 * only if every ancestor below the root is expanded. The root's own IsExpanded is ignored. For
 * root→[A (collapsed)→[A1], B], the list is [A, B].
 */
using System.Collections.Generic;

namespace MeldeLor.UI {
    /// <summary>
    /// 树结构转换为链表
    /// </summary>
    public class TreeToList<T> {
        /// <summary>
        /// 构建后的链表
        /// </summary>
        public List<TreeNode<T>> BuildList { get; private set; }

        public TreeToList() {
            BuildList = new List<TreeNode<T>>();
        }

        /// <summary>
        /// 将树转换成链表
        /// </summary>
        public void Build(TreeNode<T> tree) {
            BuildList.Clear();
            BuildList = new List<TreeNode<T>>();
            tree?.Recursive((node) => {
                bool isParentDone = true;
                var parent = node.Parent;
                // The walk stops at the root, so a collapsed root still shows its children.
                while (parent != null && parent != tree) {
                    if (!parent.IsExpanded) {
                        isParentDone = false;
                        break;
                    }
                    parent = parent.Parent;
                }

                if (isParentDone)
                    BuildList.Add(node);
            });
        }
    }
}
