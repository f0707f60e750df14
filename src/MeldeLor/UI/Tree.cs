/*
 * Shows a TreeNode<object> hierarchy as a vertical list of rows inside a scroll view, one row per
 * visible node. Each RefreshTreeView flattens the visible nodes with TreeToList, grows or shrinks
 * the pooled frames under Content to that count, and puts a root, node or leaf template into each
 * frame. It then wraps each template in a new TreeItem and maps it to its node in _itemToNode.
 * Expand, collapse and select callbacks on the items lead back to OnExpanded, OnCollapsed and
 * OnSelected, which change node state and rebuild. Awake must run before any public setter or
 * method, because the templates, pool, map and events are created there by finding children by
 * name.
 */
using System.Collections.Generic;
using MeldeLor.UI.Extension;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MeldeLor.UI {
    public class Tree : MonoBehaviour {
        /// <summary>
        /// Raised once for every visible row on each refresh, with that row's new TreeItem and its
        /// node, after the item is already in _itemToNode.
        /// </summary>
        public class ItemDataBindEvent : UnityEvent<TreeItem, TreeNode<object>> { }

        /// <summary>
        /// Raised from OnSelected only when the selection changes.
        /// </summary>
        public class ItemSelectedEvent : UnityEvent<TreeItem> { }

        /// <summary>
        /// 树数据源
        /// </summary>
        private TreeNode<object> _dataSource;

        /// <summary>
        /// 树的子物体节点
        /// </summary>
        private RectTransform _content;

        /// <summary>
        /// 对象池
        /// </summary>
        private PoolManager _poolMgr;

        /// <summary>
        /// 树的基础模板
        /// </summary>
        private GameObject _template;

        /// <summary>
        /// TreeToList 的实例
        /// </summary>
        private TreeToList<object> _buildToList;


        /// <summary>
        /// item 和 node 的匹配
        /// </summary>
        private Dictionary<TreeItem, TreeNode<object>> _itemToNode;

        /// <summary>
        /// 最后选中的节点
        /// </summary>
        private TreeItem _select;

        /// <summary>
        /// Given the fixed size from TreeCreator in Awake.
        /// </summary>
        private ScrollViewExtend _scrollViewExtend;

        /// <summary>
        /// Images on the hidden standalone "Expander" child. They hold the current icons that the
        /// ExpandedSprite and CollapsedSprite getters return.
        /// </summary>
        private Image _expanded;
        private Image _collapsed;

        /// <summary>
        /// 当前的树节点总数
        /// </summary>
        private int _treeNodeCount;

        /// <summary>
        /// 子物体数据绑定事件
        /// </summary>
        public ItemDataBindEvent DataBindEvent { get; private set; }

        /// <summary>
        /// 物体选中事件
        /// </summary>
        public ItemSelectedEvent SelectedEvent { get; private set; }

        /// <summary>
        /// 根节点模板
        /// </summary>
        public TreeItem RootTemplate { get; private set; }

        /// <summary>
        /// 一般节点模板
        /// </summary>
        public TreeItem NodeTemplate { get; private set; }

        /// <summary>
        /// 叶子节点模板
        /// </summary>
        public TreeItem LeafTemplate { get; private set; }

        /// <summary>
        /// Setting this stores the sprite on the hidden expander, then pushes it to the three
        /// templates and to every row bound at the moment.
        /// </summary>
        public Sprite ExpandedSprite {
            get {
                return _expanded.sprite;
            }
            set {
                _expanded.sprite = value;
                UpdateSprite("Expanded", _expanded.sprite);
            }
        }

        public Sprite CollapsedSprite {
            get {
                return _collapsed.sprite;
            }
            set {
                _collapsed.sprite = value;
                UpdateSprite("Collapsed", _collapsed.sprite);
            }
        }

        /// <summary>
        /// The default of 15 matches the +15 and +30 offsets that TreeCreator gives the node and
        /// leaf templates.
        /// </summary>
        private int _indent = 15;

        /// <summary>
        /// 每层缩进
        /// </summary>
        public int Indent {
            get => _indent;
            // NodeTemplate and LeafTemplate are assigned in Awake, so setting this any earlier
            // throws on the null templates.
            set {
                _indent = value;
                // From TreeCreator.TemplateStartOffset, the node template sits one indent in
                // and the leaf template two indents in.
                NodeTemplate.RectTransform.anchoredPosition = new Vector2(TreeCreator.TemplateStartOffset + _indent, NodeTemplate.RectTransform.anchoredPosition.y);
                LeafTemplate.RectTransform.anchoredPosition = new Vector2(TreeCreator.TemplateStartOffset + _indent * 2, LeafTemplate.RectTransform.anchoredPosition.y);
                // The visible rows take their offset from Indent when they are laid out again.
                RefreshTreeView();
            }
        }

        /// <summary>
        /// Replacing the root rebuilds the whole view. The root itself is never shown, only its
        /// descendants. A null root gives an empty list, because TreeToList.Build skips a null
        /// tree.
        /// </summary>
        public TreeNode<object> DataSource {
            get {
                return _dataSource;
            }
            set {
                _dataSource = value;
                RefreshTreeView();
            }
        }

        private void Awake() {
            _template = transform.Find("Template").gameObject;

            // Each template is wrapped with SetExpand(true, true), the same arguments
            // SetTreeViewItem passes for an expanded node that has children.
            RootTemplate = new TreeItem(transform.Find("RootTemplate") as RectTransform);
            RootTemplate.SetExpand(true, true);
            NodeTemplate = new TreeItem(transform.Find("NodeTemplate") as RectTransform);
            NodeTemplate.SetExpand(true, true);
            LeafTemplate = new TreeItem(transform.Find("LeafTemplate") as RectTransform);
            LeafTemplate.SetExpand(true, true);

            // CreatPool reads the three template properties, so it has to come after they are
            // assigned.
            CreatPool();

            _content = transform.Find("Scroll View/Viewport/Content") as RectTransform;
            // Content starts 600 units tall with its top at 0. UpdateContent later replaces only
            // the bottom offset.
            _content.offsetMin = new Vector2(0, -600);
            _content.offsetMax = new Vector2(0, 0);

            // An empty root with Depth 0, so nodes added directly under it get Depth 1 and use the
            // root template.
            _dataSource = new TreeNode<object>();
            _buildToList = new TreeToList<object>();
            _itemToNode = new Dictionary<TreeItem, TreeNode<object>>();

            SelectedEvent = new ItemSelectedEvent();
            DataBindEvent = new ItemDataBindEvent();

            _scrollViewExtend = GetComponentInChildren<ScrollViewExtend>(true);
            _scrollViewExtend.FixedWidth = TreeCreator.Width;
            _scrollViewExtend.FixedHeigh = TreeCreator.Height;

            _expanded = transform.Find("Expander/Expanded").GetComponent<Image>();
            _collapsed = transform.Find("Expander/Collapsed").GetComponent<Image>();
        }

        /// <summary>
        /// Fetches the scroll view again to make the vertical bar appear automatically, lock
        /// horizontal scrolling and give the vertical scrollbar the button style.
        /// </summary>
        private void Start() {
            var scrollViewExtend = GetComponentInChildren<ScrollViewExtend>(true);
            scrollViewExtend.VerticalVisibleType = VerticalVisibleType.Auto;
            scrollViewExtend.HorizontalLock = true;

            var vScrollbarExtend = scrollViewExtend.transform.Find("Scrollbar Vertical").GetComponentInChildren<ScrollbarExtend>(true);
            vScrollbarExtend.StyleType = ScrollbarStyleType.Button;
        }

        /// <summary>
        /// 创建对象池
        /// </summary>
        private void CreatPool() {
            // Any existing "_poolMgr" child is destroyed at once rather than at the end of the
            // frame, so only the new container carries that name afterwards.
            var poolParent = transform.Find("_poolMgr");
            if (poolParent)
                DestroyImmediate(poolParent.gameObject);

            var pool = new GameObject("_poolMgr");
            RectTransform rect = pool.AddComponent<RectTransform>();
            rect.anchoredPosition = Vector2.zero;
            rect.anchorMin = rect.anchorMax = new Vector2(0.5f, 0.5f);
            rect.pivot = new Vector2(0.5f, 0.5f);
            pool.transform.SetParent(transform);

            // Four pools are created, keyed by the TreeCreator name constants: empty row frames
            // ("Template") and the three row templates. They all share the one container.
            _poolMgr = new PoolManager();
            _poolMgr.InitPool(TreeCreator.Template, _template, pool);
            _poolMgr.InitPool(TreeCreator.RootTemplate, RootTemplate.RectTransform.gameObject, pool);
            _poolMgr.InitPool(TreeCreator.NodeTemplate, NodeTemplate.RectTransform.gameObject, pool);
            _poolMgr.InitPool(TreeCreator.LeafTemplate, LeafTemplate.RectTransform.gameObject, pool);
        }

        /// <summary>
        /// 根据游戏物体获取树 的 Item
        /// </summary>
        /// <param name="uiObj"></param>
        /// <returns></returns>
        public TreeItem GetTreeViewItem(GameObject uiObj) {
            TreeItem item = null;
            if (!uiObj)
                return item;

            foreach (KeyValuePair<TreeItem, TreeNode<object>> kv in _itemToNode) {
                if (kv.Key.RectTransform.gameObject != uiObj)
                    continue;

                item = kv.Key;
                break;
            }
            return item;
        }

        /// <summary>
        /// Matching uses TreeNode.Equals, which compares Value rather than identity. Two distinct
        /// nodes that both hold null match each other, and the first one met in dictionary order is
        /// returned.
        /// </summary>
        public TreeItem GetTreeViewItem(TreeNode<object> data) {
            foreach (KeyValuePair<TreeItem, TreeNode<object>> kv in _itemToNode) {
                if (kv.Value.Equals(data))
                    return kv.Key;
            }
            return null;
        }

        /// <summary>
        /// 获取树的 数据节点
        /// </summary>
        /// <param name="uiObj"></param>
        /// <returns></returns>
        public TreeNode<object> GetTreeViewData(GameObject uiObj) {
            TreeItem itemCache = GetTreeViewItem(uiObj);
            return GetTreeViewData(itemCache);
        }

        /// <summary>
        /// 获取树的 数据节点
        /// </summary>
        /// <returns></returns>
        public TreeNode<object> GetTreeViewData(TreeItem viewItem) {
            if (viewItem == null)
                return null;

            return _itemToNode.ContainsKey(viewItem) ? _itemToNode[viewItem] : null;
        }

        /// <summary>
        /// 添加子节点
        /// </summary>
        public void AddChild(TreeNode<object> parent, TreeNode<object> child) {
            // A null parent means a top-level child of the data source. AddNode silently ignores
            // null or duplicate children, but the view is rebuilt either way.
            if (parent == null)
                _dataSource.AddNode(child);
            else
                parent.AddNode(child);

            RefreshTreeView();
        }

        /// <summary>
        /// 删除子节点
        /// </summary>
        public void RemoveChild(TreeNode<object> parent, TreeNode<object> child) {
            // Only a direct child of the given parent, or of the root when parent is null, is
            // removed, and the view is then rebuilt.
            if (parent == null)
                _dataSource.Remove(child);
            else
                parent.Remove(child);

            RefreshTreeView();
        }

        /// <summary>
        /// 判断节点是否是展开状态
        /// </summary>
        public bool IsExpanded(TreeNode<object> data) {
            // A null node counts as collapsed.
            return data != null && data.IsExpanded;
        }

        /// <summary>
        /// 判断节点是否是展开状态
        /// </summary>
        public bool IsExpanded(TreeItem item) {
            var dataSource = GetTreeViewData(item);
            return IsExpanded(dataSource);
        }

        /// <summary>
        /// 节点展开的回调
        /// </summary>
        public void OnExpanded(TreeItem item) {
            var dataSource = GetTreeViewData(item);
            // Does nothing for an unknown item or a node that is already expanded, so no needless
            // rebuild happens.
            if (dataSource == null || dataSource.IsExpanded)
                return;

            dataSource.IsExpanded = true;
            RefreshTreeView();
        }

        /// <summary>
        /// 节点收起回调
        /// </summary>
        public void OnCollapsed(TreeItem item) {
            var dataSource = GetTreeViewData(item);
            if (dataSource == null || !dataSource.IsExpanded)
                return;

            dataSource.IsExpanded = false;
            RefreshTreeView();
        }

        /// <summary>
        /// The event fires only when the item differs from the last selection. Selecting the same
        /// row again raises nothing, and null can be selected.
        /// </summary>
        public void OnSelected(TreeItem item) {
            if (_select == item)
                return;

            _select = item;
            SelectedEvent?.Invoke(_select);
        }

        /// <summary>
        /// 刷新树视图
        /// </summary>
        public void RefreshTreeView() {
            // The order matters. The frame count must match the list before SetTreeViewItem
            // indexes _content.GetChild(i), and UpdateContent reads the positions that
            // SetTreeViewItem has just set.
            _buildToList.Build(_dataSource);
            var buildList = _buildToList.BuildList;
            TreeViewItemObjHandler(buildList.Count);
            SetTreeViewItem(buildList);
            UpdateContent();
        }

        /// <summary>
        /// 处理节点对象
        /// </summary>
        private void TreeViewItemObjHandler(int count) {
            //减少节点数
            var minus = _treeNodeCount - count;
            if (minus > 0) {
                for (int i = _treeNodeCount - 1; i >= count; i--) {
                    var frame = _content.GetChild(i).gameObject;
                    // The row template inside the frame goes back to its own pool before the frame
                    // does.
                    _poolMgr.ReturnObjectToPool(frame.transform.GetChild(0).gameObject);
                    _poolMgr.ReturnObjectToPool(frame);
                }
            }
            //增加节点数
            else if (minus < 0) {
                var addCount = -minus;
                for (int i = 0; i < addCount; i++) {
                    // If the pool yields nothing, that frame is skipped.
                    var go = _poolMgr.GetObjectFromPool(TreeCreator.Template, true);
                    if (!go)
                        continue;

                    go.transform.SetParent(_content);
                    go.gameObject.SetActive(true);
                }
            }

            //空出现有的节点对象
            for (int i = 0; i < count; i++) {
                var frame = _content.GetChild(i).gameObject;
                // Frames just taken from the pool have no template yet.
                if (frame.transform.childCount <= 0)
                    continue;

                // Every kept frame gives back its old template, because GetTemplate attaches a
                // fresh one chosen for the node that now owns that slot.
                _poolMgr.ReturnObjectToPool(frame.transform.GetChild(0).gameObject);
            }

            // The next call compares against this value, so it must equal the number of frames in
            // use.
            _treeNodeCount = count;
        }

        /// <summary>
        /// 设置树的节点信息
        /// </summary>
        private void SetTreeViewItem(List<TreeNode<object>> list) {
            // Handlers of the previous refresh's items are cleared before the map is emptied,
            // because new TreeItem wrappers replace them all.
            foreach (KeyValuePair<TreeItem, TreeNode<object>> kv in _itemToNode)
                kv.Key.ClearAction();

            _itemToNode.Clear();

            var posY = 0f;
            for (int i = 0; i < list.Count; i++) {
                var node = list[i];
                //设置偏移
                var parent = _content.GetChild(i) as RectTransform;
                // x = TemplateStartOffset + (Depth - 1) * Indent and y = -index * row height. For
                // example, a depth 3 node in slot 4 with Indent 15 lands at (32 + 30, -100) = (62,
                // -100), the same x as the leaf template.
                parent.anchoredPosition = new Vector2(TreeCreator.TemplateStartOffset + (list[i].Depth - 1) * Indent, -posY);
                posY += TreeCreator.TemplateSize.y;
                //获取模板
                GetTemplate(node, parent);
                //获取绑定对象
                TreeItem item = new TreeItem(parent.GetChild(0) as RectTransform) {
                    Name = list[i].Name
                };
                //绑定事件
                BindEvent(item);
                // The second argument is true only when the node has children, even if it is
                // collapsed.
                item.SetExpand(node.IsExpanded, node.ChildrenCount > 0);
                // The mapping is stored before DataBindEvent fires, so listeners can already call
                // GetTreeViewData(item).
                _itemToNode[item] = node;
                //绑定数据源
                DataBindEvent?.Invoke(item, node);
            }
        }

        /// <summary>
        /// 根据节点深度获取模板
        /// </summary>
        /// <returns></returns>
        private void GetTemplate(TreeNode<object> node, RectTransform parent) {
            var name = string.Empty;
            if (node.Depth == 1)
                name = TreeCreator.RootTemplate;
            else
                name = node.ChildrenCount == 0 ? TreeCreator.LeafTemplate : TreeCreator.NodeTemplate;

            var go = _poolMgr.GetObjectFromPool(name, true);
            if (!go)
                return;

            // Passing false keeps the template's local layout, and it is then pinned to the
            // frame's origin.
            go.transform.SetParent(parent, false);
            (go.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
        }

        /// <summary>
        /// 事件绑定
        /// </summary>
        private void BindEvent(TreeItem item) {
            // Clearing first leaves exactly these three handlers on the item.
            item.ClearAction();
            item.ExpandedEvent = OnExpanded;
            item.CollapsedEvent = OnCollapsed;
            item.SelectedEvent = OnSelected;
        }

        /// <summary>
        /// 调整 Content 的高度
        /// </summary>
        private void UpdateContent() {
            float contentHeigh = GetComponentInChildren<ScrollViewExtend>().FixedHeigh;

            if (_buildToList.BuildList.Count > 0) {
                var lastObjRT = _content.GetChild(_buildToList.BuildList.Count - 1) as RectTransform;
                var lastObjHeigh = -lastObjRT.anchoredPosition.y + lastObjRT.sizeDelta.y;
                if (lastObjHeigh > contentHeigh)
                    contentHeigh = lastObjHeigh;
            }

            _content.offsetMin = new Vector2(0, -contentHeigh);
        }

        private void UpdateSprite(string spriteName, Sprite changedSprite) {
            // Only "Expanded" and "Collapsed" are handled. Any other name changes nothing.
            if (spriteName == "Expanded") {
                RootTemplate.ExpandedSprite = changedSprite;
                NodeTemplate.ExpandedSprite = changedSprite;
                LeafTemplate.ExpandedSprite = changedSprite;

                TraversalItem((item) => {
                    item.ExpandedSprite = changedSprite;
                });
            }
            else if (spriteName == "Collapsed") {
                RootTemplate.CollapsedSprite = changedSprite;
                NodeTemplate.CollapsedSprite = changedSprite;
                LeafTemplate.CollapsedSprite = changedSprite;

                TraversalItem((item) => {
                    item.CollapsedSprite = changedSprite;
                });
            }
        }

        /// <summary>
        /// Only rows bound in the latest refresh are visited.
        /// </summary>
        private void TraversalItem(System.Action<TreeItem> action) {
            foreach (var kv in _itemToNode) {
                action.Invoke(kv.Key);
            }
        }
    }
}
