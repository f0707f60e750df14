/*
 * A component that runs in edit mode too and drives a grid of items inside a child called "Scroll
 * View". Most of its properties pass straight through to the GridLayoutGroup on Viewport/Content,
 * to ScrollViewExtend or to the ScrollRect. In Auto mode it sizes its own RectTransform to the
 * content's layout size. This happens on enable, when the view type changes, after an item is
 * added or removed, and in LateUpdate whenever the content transform reports a change. Items are
 * cloned from an inactive child "TempGameObject", whose size becomes the cell size. The creator
 * class builds that hierarchy and adds this component last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Because of this attribute, OnEnable and LateUpdate also run in the editor, so Auto sizing
    /// follows changes made while editing.
    /// </summary>
    [ExecuteInEditMode]// 在编辑器下
    public class MultiLineColumnScrollView : MonoBehaviour
    {
        /// <summary>
        /// ScrollView 的 RectTransform
        /// </summary>
        private RectTransform _scrollViewTransform;
        /// <summary>
        /// ScrollView 的 ScrollViewExtend
        /// </summary>
        private ScrollViewExtend _scrollViewExtend;
        /// <summary>
        /// Content 的 RectTransform
        /// </summary>
        private RectTransform _contentTransform;
        /// <summary>
        /// Content 的 GridLayoutGroup
        /// </summary>
        private GridLayoutGroup _gridLayoutGroup;
        /// <summary>
        /// Content 的 ContentSizeFitter
        /// </summary>
        private ContentSizeFitter _contentSizeFitter;
        /// <summary>
        /// 子选项模版
        /// </summary>
        private GameObject _tempGameObject;
        /// <summary>
        /// The value is serialized but hidden from the inspector, so it is only meant to be changed
        /// through the ScrollGridViewType property.
        /// </summary>
        [SerializeField,HideInInspector]
        private ScrollGridViewType _scrollGridViewType = ScrollGridViewType.Manual;
        /// <summary>
        /// ScrollView 的显示类型
        /// </summary>
        public ScrollGridViewType ScrollGridViewType { get { return _scrollGridViewType; }
            set
            {
                // Setting the same value returns early, leaving the locks and the size as they
                // are.
                if(_scrollGridViewType == value) return;
                _scrollGridViewType = value;
                bool isAuto = _scrollGridViewType == ScrollGridViewType.Auto;
                // Auto locks both scroll axes of ScrollViewExtend, and any other type unlocks
                // them.
                _scrollViewExtend.HorizontalLock = isAuto;
                _scrollViewExtend.VerticalLock = isAuto;
                // In Auto the size is recomputed immediately. In any other mode the call returns
                // at once and the last size is kept.
                UpdateScrollViewSize();
            }
        }
        /// <summary>
        /// 子选项尺寸
        /// </summary>
        public Vector2 CellSize
        {
            // These pass-through setters do not call UpdateScrollViewSize themselves.
            get { return _gridLayoutGroup.cellSize; }
            set { _gridLayoutGroup.cellSize = value; }
        }
        /// <summary>
        /// 子选项间的间距
        /// </summary>
        public Vector2 Spacing
        {
            get { return _gridLayoutGroup.spacing; }
            set { _gridLayoutGroup.spacing = value; }
        }
        /// <summary>
        /// 子选项的开始拐角
        /// </summary>
        public GridLayoutGroup.Corner StartCorner
        {
            get { return _gridLayoutGroup.startCorner; }
            set { _gridLayoutGroup.startCorner = value; }
        }
        /// <summary>
        /// 子选项的开始轴线
        /// </summary>
        public GridLayoutGroup.Axis StartAxis
        {
            get { return _gridLayoutGroup.startAxis; }
            set { _gridLayoutGroup.startAxis = value; }
        }
        /// <summary>
        /// 子选项的对齐
        /// </summary>
        public TextAnchor ChildAlignment
        {
            get { return _gridLayoutGroup.childAlignment; }
            set { _gridLayoutGroup.childAlignment = value; }
        }
        /// <summary>
        /// 布局类型
        /// </summary>
        public GridLayoutGroup.Constraint Constraint
        {
            get { return _gridLayoutGroup.constraint; }
            set { _gridLayoutGroup.constraint = value; }
        }
        /// <summary>
        /// 子对象个数
        /// </summary>
        public int ConstraintCount
        {
            get { return _gridLayoutGroup.constraintCount; }
            set { _gridLayoutGroup.constraintCount = value; }
        }
        /// <summary>
        /// 横向上滚动条可视状态
        /// </summary>
        public HorizontalVisibleType HorizontalVisibleType
        {
            get { return _scrollViewExtend.HorizontalVisibleType; }
            set { _scrollViewExtend.HorizontalVisibleType = value; }
        }
        /// <summary>
        /// 纵向滚动条可视状态
        /// </summary>
        public VerticalVisibleType VerticalVisibleType
        {
            get { return _scrollViewExtend.VerticalVisibleType; }
            set { _scrollViewExtend.VerticalVisibleType = value; }
        }
        /// <summary>
        /// ScrollView 滚动特效
        /// </summary>
        public ScrollRect.MovementType MovementType
        {
            // The ScrollRect is looked up on the scroll view on every get and every set.
            get { return _scrollViewTransform.GetComponent<ScrollRect>().movementType; }
            set { _scrollViewTransform.GetComponent<ScrollRect>().movementType = value; }
        }
        /// <summary>
        /// HorizontalScrollbar 距离底部的距离
        /// </summary>
        public float HorizontalScrollbarSpacing
        {
            get { return _scrollViewExtend.HorzontalScrollbarSpacing; }
            set { _scrollViewExtend.HorzontalScrollbarSpacing = value; }
        }
        /// <summary>
        /// VerticalScrollbar 距离底部的距离
        /// </summary>
        public float VerticalScrollbarSpacing
        {
            get { return _scrollViewExtend.VerticalScrollbarSpacing; }
            set { _scrollViewExtend.VerticalScrollbarSpacing = value; }
        }
        /// <summary>
        /// Content 距离边界的距离
        /// </summary>
        public RectOffset Padding
        {
            get { return _gridLayoutGroup.padding; }
            set { _gridLayoutGroup.padding = value; }
        }

        /// <summary>
        /// 所有子选项
        /// </summary>
        public List<GameObject> ChildItemList = new List<GameObject>();

        /// <summary>
        /// This is null until OnEnable or Init has cached the content.
        /// </summary>
        public RectTransform ContentRoot { get => _contentTransform; }

        private void OnEnable()
        {
            // Init also loads the template and rebuilds ChildItemList. It throws if "Scroll View"
            // or "Viewport/Content" is missing, because Find returns null in that case.
            Init();

            _scrollViewTransform = transform.Find("Scroll View").GetComponent<RectTransform>();
            _scrollViewExtend = _scrollViewTransform.GetComponent<ScrollViewExtend>();
            _contentTransform = _scrollViewTransform.Find("Viewport/Content").GetComponent<RectTransform>();
            _gridLayoutGroup = _contentTransform.GetComponent<GridLayoutGroup>();
            _contentSizeFitter = _contentTransform.GetComponent<ContentSizeFitter>();
            UpdateScrollViewSize();
        }
        /// <summary>
        /// 刷新 ScrollView 的大下
        /// </summary>
        private void UpdateScrollViewSize()
        {
            // Only Auto resizes. In Manual the RectTransform keeps whatever size it was given.
            if(_scrollGridViewType != ScrollGridViewType.Auto) return;
            // 计算自身大小 并设置到自身的 RectTransform 上
            Vector2 preferredSize = GetPreferredSize();
            // sizeDelta equals the real size only when the anchors coincide. With stretched
            // anchors the value is added to the size the parent gives.
            GetComponent<RectTransform>().sizeDelta = preferredSize;
        }
        /// <summary>
        /// 更改 ScrollView 大小
        /// </summary>
        private void LateUpdate()
        {
            // 如果发生改变
            if (_contentTransform.hasChanged)
            {
                // transform.hasChanged is Unity's per-transform change flag.
                UpdateScrollViewSize();
            }
        }
        /// <summary>
        /// 得到自身大小
        /// </summary>
        /// <returns></returns>
        private Vector2 GetPreferredSize()
        {
            // The forced rebuild lets LayoutUtility read sizes that include children added or
            // removed this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_contentTransform);
            // With FixedColumnCount 2, cells of 100x50, spacing (10,10), no padding and 5 items,
            // the width is 2×100 + 10 = 210. The 5 items need ceil(5/2) = 3 rows, so the height is
            // 3×50 + 2×10 = 170.
            return new Vector2
            {
                x = HandleSelfFittingAlongAxis(0),
                y = HandleSelfFittingAlongAxis(1)
            };
        }
        /// <summary>
        /// 获取在给定轴上自适应大小的大小
        /// </summary>
        /// <param name="axis">轴的大小类型</param>
        /// <returns></returns>
        private float HandleSelfFittingAlongAxis(int axis)
        {
            // Axis 0 is horizontal and 1 is vertical. MinSize uses the minimum layout size, and
            // every other fit mode uses the preferred size.
            ContentSizeFitter.FitMode fitting = (axis == 0 ? _contentSizeFitter.horizontalFit : _contentSizeFitter.verticalFit);
            return fitting == ContentSizeFitter.FitMode.MinSize ? LayoutUtility.GetMinSize(_contentTransform, axis) : LayoutUtility.GetPreferredSize(_contentTransform, axis);
        }

        #region 子项修改函数

        [System.Obsolete]
        public void Init()
        {
            _scrollViewTransform = transform.Find("Scroll View").GetComponent<RectTransform>();
            _scrollViewExtend = _scrollViewTransform.GetComponent<ScrollViewExtend>();
            _contentTransform = _scrollViewTransform.Find("Viewport/Content").GetComponent<RectTransform>();
            _gridLayoutGroup = _contentTransform.GetComponent<GridLayoutGroup>();
            _contentSizeFitter = _contentTransform.GetComponent<ContentSizeFitter>();
            // 初始化子项
            var tempChild = transform.Find("TempGameObject");
            if (tempChild != null)
            {
                _tempGameObject = tempChild.gameObject;
                // The cell size is copied from the template, so the grid cells match the
                // template's size.
                CellSize = _tempGameObject.GetComponent<RectTransform>().sizeDelta;
            }
            
            // 初始化选项
            ChildItemList.Clear();
            foreach (Transform child in _contentTransform)
            {
                ChildItemList.Add(child.gameObject);
            }
        }

        [System.Obsolete]
        public GameObject AddOneChildItem()
        {
            Init();
            // 创建一个新的子项
            GameObject newChildItem = Instantiate(_tempGameObject);
            newChildItem.SetActive(true);
            // The name is the new count, so with 3 items already present the clone is named "4".
            newChildItem.name = (ChildItemList.Count + 1).ToString();

            // 设置子项
            newChildItem.transform.SetParent(_contentTransform);
            newChildItem.transform.localScale = Vector3.one;
            newChildItem.transform.localPosition = Vector3.zero;
            newChildItem.transform.localRotation = Quaternion.identity;
            ChildItemList.Add(newChildItem);
            UpdateScrollViewSize();
            return newChildItem;
        }
        [System.Obsolete]
        public void RemoveOneChildItem()
        {
            Init();
            if(ChildItemList.Count == 0) return;
            // 删除子项
            var go = ChildItemList[ChildItemList.Count - 1];
            ChildItemList.RemoveAt(ChildItemList.Count - 1);
            // DestroyImmediate is used so that removal also works in edit mode.
            DestroyImmediate(go);
            UpdateScrollViewSize();
        }

        [System.Obsolete]
        public void RefreshTempGameObject(GameObject gameObject)
        {
            // The current template is destroyed before the passed object takes its place. The new
            // object is parked under this root, hidden, and its size becomes the cell size.
            DestroyImmediate(_tempGameObject);
            _tempGameObject = gameObject;
            _tempGameObject.name = "TempGameObject";
            _tempGameObject.transform.SetParent(transform);
            _tempGameObject.transform.localPosition = Vector3.zero;
            _tempGameObject.SetActive(false);
            CellSize = _tempGameObject.GetComponent<RectTransform>().sizeDelta;
        }
        #endregion
    }

    /// <summary>
    /// Builds the root, its stretched scroll view, and the grid and size fitter on the content. It
    /// then attaches MultiLineColumnScrollView, with or without a template.
    /// </summary>
    public class MultiLineColumnScrollViewCreator : ControlCreator
    {
        public override GameObject Create(GameObject tempGameObject)
        {
            // The root starts at 200x200, and the scroll view is stretched to fill it.
            GameObject root = UICreator.CreateUIElementRoot("ScrollGridView", Vector2.one * 200);
            
            ScrollviewCreator scrollviewCreator = new ScrollviewCreator();
            var scrollView = scrollviewCreator.Create();

            Utility.SetParentAndAlign(scrollView,root);
            
            RectTransform scrollViewRect = scrollView.GetComponent<RectTransform>();
            scrollViewRect.anchorMin = Vector2.zero;
            scrollViewRect.anchorMax = Vector2.one;
            scrollViewRect.sizeDelta = Vector2.zero;
            // The GridLayoutGroup keeps its default settings here, and the component's properties
            // adjust it afterward.
            scrollView.transform.Find("Viewport/Content").gameObject.AddComponent<GridLayoutGroup>();
            var contentSizeFitter = scrollView.transform.Find("Viewport/Content").gameObject.AddComponent<ContentSizeFitter>();
            // Both axes use the preferred size, so the content grows with the grid and
            // GetPreferredSize reads the preferred size for both axes.
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            
            // The template is renamed and placed directly under the root so that Init can find it
            // with transform.Find.
            tempGameObject.name = "TempGameObject";
            tempGameObject.transform.SetParent(root.transform);
            tempGameObject.SetActive(false);
            // If the root is active, OnEnable runs during AddComponent, which is why this call
            // comes after the hierarchy is built.
            root.AddComponent<MultiLineColumnScrollView>();
            
            return root;
        }

        public override GameObject Create()
        {
            // CreateEx builds the same hierarchy without a template, so AddOneChildItem has
            // nothing to clone until RefreshTempGameObject supplies one.
            return CreateEx();
        }
        
        public GameObject CreateEx()
        {
            GameObject root = UICreator.CreateUIElementRoot("ScrollGridView", Vector2.one * 200);
            
            ScrollviewCreator scrollviewCreator = new ScrollviewCreator();
            var scrollView = scrollviewCreator.Create();
            Utility.SetParentAndAlign(scrollView,root);
            
            RectTransform scrollViewRect = scrollView.GetComponent<RectTransform>();
            scrollViewRect.anchorMin = Vector2.zero;
            scrollViewRect.anchorMax = Vector2.one;
            scrollViewRect.sizeDelta = Vector2.zero;
            scrollView.transform.Find("Viewport/Content").gameObject.AddComponent<GridLayoutGroup>();
            var contentSizeFitter = scrollView.transform.Find("Viewport/Content").gameObject.AddComponent<ContentSizeFitter>();
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            

            root.AddComponent<MultiLineColumnScrollView>();
            
            return root;
        }
        
    }
}
