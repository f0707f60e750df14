/*
 * Generic tree node holding a name, a value, an expanded flag and a list of children. Depth is
 * derived from the parent when Parent is set. Mutators silently ignore null nodes, duplicates and
 * out-of-range indices. Equality compares Value, and List's Contains, IndexOf and Remove use this
 * Equals, so two different nodes with equal values count as the same child. Recursive walks
 * descendants in pre-order without the node itself, and RecursiveParent walks ancestors upward.
 */
using System;
using System.Collections.Generic;

namespace MeldeLor.UI {
    /// <summary>
    /// 树的节点数据
    /// </summary>
    public class TreeNode<T> : IEquatable<TreeNode<T>> {
        private TreeNode<T> _parent;

        /// <summary>
        /// 节点名
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 节点值
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// 节点深度
        /// </summary>
        public int Depth { get; private set; }

        /// <summary>
        /// 节点拓展状态
        /// </summary>
        public bool IsExpanded { get; set; }

        /// <summary>
        /// 父节点
        /// </summary>
        public TreeNode<T> Parent {
            get { return _parent; }
            // Depth is computed only here, from the parent's Depth at that moment: root 0, child
            // 1, grandchild 2. Setting null keeps the old Depth.
            set {
                _parent = value;
                if (_parent != null)
                    Depth = _parent.Depth + 1;
            }
        }

        /// <summary>
        /// 子节点
        /// </summary>
        public List<TreeNode<T>> Childrens { get; private set; }

        /// <summary>
        /// 子节点数量
        /// </summary>
        public int ChildrenCount => Childrens.Count;

        /// <summary>
        /// 友好构造函数
        /// </summary>
        public TreeNode() : this(default(T)) {
        }

        /// <summary>
        /// 带值的构造函数
        /// </summary>
        /// <param name="data"></param>
        public TreeNode(T data) {
            // New nodes start expanded.
            IsExpanded = true;
            Value = data;
            Childrens = new List<TreeNode<T>>();
        }

        /// <summary>
        /// 查询给定的节点的索引
        /// </summary>
        public int IndexOf(TreeNode<T> node) {
            // Returns -1 for null or absent. Presence is by value, so a different node with an
            // equal value is found.
            if (node == null || !Childrens.Contains(node))
                return -1;

            return Childrens.IndexOf(node);
        }

        /// <summary>
        /// 插入节点
        /// </summary>
        public void AddNode(TreeNode<T> node) {
            // Parent, and with it Depth, is set before the node joins the list. A second child
            // whose value equals an existing one is ignored; for example, two new
            // TreeNode<object>() both hold null.
            if (node == null || Childrens.Contains(node))
                return;

            node.Parent = this;
            Childrens.Add(node);
        }

        /// <summary>
        /// 移动节点
        /// </summary>
        public void MoveNode(TreeNode<T> node, int newIndex) {
            // Requires the node to be present, newIndex in [0, Count - 1] and different from its
            // current index. From [a, b, c], moving a to 2 removes it to give [b, c], then inserts
            // at 2 to give [b, c, a].
            if (!(node != null && Childrens.Contains(node) &&
                  (newIndex >= 0 && newIndex <= Childrens.Count - 1) &&
                  Childrens.IndexOf(node) != newIndex))
                return;

            Childrens.Remove(node);
            Childrens.Insert(newIndex, node);
        }

        /// <summary>
        /// 插入节点
        /// </summary>
        public void InsertNode(TreeNode<T> node, int insertIndex) {
            // A negative index, null or duplicate is ignored. An index beyond Count appends, so
            // with 3 children index 10 adds at the end.
            if (!(node != null && insertIndex >= 0) || Childrens.Contains(node))
                return;

            node.Parent = this;
            if (insertIndex > Childrens.Count)
                Childrens.Add(node);
            else
                Childrens.Insert(insertIndex, node);
        }

        /// <summary>
        /// 批量插入节点
        /// </summary>
        /// <param name="nodes"></param>
        public void AddNodes(List<TreeNode<T>> nodes) {
            // Each node goes through AddNode, so nulls and duplicates inside the list are skipped.
            if (nodes == null)
                return;

            foreach (var item in nodes)
                AddNode(item);
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="node"></param>
        public void Remove(TreeNode<T> node) {
            // Removes the first child equal by value. The removed node's Parent is left as it was.
            if (node == null || !Childrens.Contains(node))
                return;

            Childrens.Remove(node);
        }

        /// <summary>
        /// 根据索引删除节点
        /// </summary>
        public void RemoveAt(int index) {
            if (index < 0 || index > Childrens.Count - 1)
                return;

            Childrens.RemoveAt(index);
        }

        /// <summary>
        /// 清空当前节点的所有子节点
        /// </summary>
        public void RemoveAll() {
            Childrens.Clear();
        }

        /// <summary>
        /// 遍历所有节点
        /// </summary>
        /// <param name="handler"></param>
        public void Recursive(Action<TreeNode<T>> handler) {
            // For root→[A→[A1], B], the handler sees A, A1, B, and never the root itself.
            Recursive(this, handler);
        }

        /// <summary>
        /// 遍历所有节点
        /// </summary>
        private static void Recursive(TreeNode<T> node, Action<TreeNode<T>> handler) {
            if (node.Childrens.Count == 0)
                return;

            foreach (var item in node.Childrens) {
                handler?.Invoke(item);
                Recursive(item, handler);
            }
        }

        /// <summary>
        /// 遍历所有父类
        /// </summary>
        public void RecursiveParent(Action<TreeNode<T>> handler) {
            RecursiveParent(this, handler);
        }

        /// <summary>
        /// 遍历所有父类
        /// </summary>
        /// <param name="node"></param>
        /// <param name="handler"></param>
        private static void RecursiveParent(TreeNode<T> node, Action<TreeNode<T>> handler) {
            // Visits the nearest parent first and stops after the topmost node.
            while (true) {
                if (node.Parent == null)
                    break;

                handler?.Invoke(node.Parent);
                node = node.Parent;
            }
        }

        /// <summary>
        /// Value是否相等
        /// </summary>
        public bool Equals(TreeNode<T> other) {
            // Nodes are equal when both values are null or when Value.Equals reports true. A null
            // other is never equal.
            if (other == null)
                return false;

            if (other.Value == null)
                return Value == null;

            if (Value == null)
                return false;

            return Value.Equals(other.Value);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }
}
