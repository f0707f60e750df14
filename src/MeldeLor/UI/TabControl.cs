/*
 * Runs a tab control in which each TabPage pairs a Toggle option under OptionRoot with a content
 * object under ContextRoot, and only the container of the page at _currentSelectedIndex is active.
 * Initialize builds both roots and the layout processors. Property setters and the add, remove,
 * hide and show methods then work through those processors, recompute the strip length in
 * UpdateTabcontrolSize and cycle the object in ForceRefresh. A selection comes either from the
 * CurrentSelectedIndex setter or from a toggle's onValueChanged, which a ToggleDelegateWrapper
 * forwards with its page index, and both paths meet in ApplySelectedChanged. Each wrapper holds a
 * fixed index, so handlers are registered again after every insert or removal.
 */
using System;
using System.Collections.Generic;
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 选项卡控件，当需要使用该控件时，直接搭建UI的相应布局，然后挂载该组件
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    [DisallowMultipleComponent]
    public class TabControl : UIBehaviour, IToggleHandler
    {

        #region 内部变量
        /// <summary>
        /// 选项根节点，选项的父节点，仅会存在于运行时
        /// </summary>
        [SerializeField]
        internal GameObject OptionRoot;

        /// <summary>
        /// 内容根节点，内容的父节点，仅会存在于运行时
        /// </summary>
        [SerializeField]
        internal GameObject ContextRoot;
        #endregion

        #region 可序列化成员
        [SerializeField]
        private Direction _direction = Direction.Horizontal;

        [SerializeField]
        private HorizontalPosition _horizontalPosition = HorizontalPosition.Top;

        [SerializeField]
        private VerticalPosition _verticalPosition = VerticalPosition.Left;

        [SerializeField]
        private OptionSizeType _optionSizeType = OptionSizeType.FitOptionContext;

        [SerializeField]
        private float _optionSpacing = TabControlDefine.OptionSpacing;

        [SerializeField]
        private Vector2 _optionSize = TabControlDefine.OptionSize;

        /// <summary>
        /// Index into TabPageList of the page whose container is shown; it is moved by
        /// ApplySelectedChanged and by the add and remove paths.
        /// </summary>
        [SerializeField]
        private int _currentSelectedIndex = 0;

        /// <summary>
        /// When true, UpdateTabcontrolSize resizes the control to fit its options; when false, the
        /// size is kept and the navigation object is shown or hidden instead.
        /// </summary>
        [SerializeField]
        private bool _autoExpandTabcontrolSize = false;

        /// <summary>
        /// Serialized holder of the page list; TabPageList and TabPageCount both read through it.
        /// </summary>
        [SerializeField]
        private TabPageControlData _tabPageData = new TabPageControlData();
        public List<TabPage> TabPageList => _tabPageData.TabPageList;

        public int TabPageCount => _tabPageData.TabPageList.Count;

        /// <summary>
        /// Raised by UpdateTabcontrolSize only while auto-expansion is off, with true when the
        /// options are longer than the control along the strip.
        /// </summary>
        public NavigationEvent OnNavigationStatusChanged = new NavigationEvent();

        #region 事件
        /// <summary>
        /// Raised with the newly shown index by ApplySelectedChanged and by the add and remove
        /// paths.
        /// </summary>
        [SerializeField]
        private TabPageControlEvent _onValueChanged = new TabPageControlEvent();

        #region 添加
        /// <summary>
        /// Raised with the requested index before it is clamped, so listeners may see a value
        /// outside 0..TabPageCount.
        /// </summary>
        [SerializeField]
        private TabPageWillChangeEvent _onTabPageWillAdd = new TabPageWillChangeEvent();

        [SerializeField]
        private TabPageChangedEvent _onTabPageAdded = new TabPageChangedEvent();
        #endregion

        #region 移除
        /// <summary>
        /// Raised after the index and page-count checks have passed and before anything is
        /// destroyed.
        /// </summary>
        [SerializeField]
        private TabPageWillChangeEvent _onTabPageWillRemove = new TabPageWillChangeEvent();

        [SerializeField]
        private TabPageChangedEvent _onTabPageRemoved = new TabPageChangedEvent();
        #endregion

        #endregion

        #endregion

        #region Creator
        [SerializeField]
        private readonly IOptionRootCreator _optionRootCreator = new OptionRootCreator();
        [SerializeField]
        private readonly IContextRootCreator _contextRootCreator = new ContainerRootCreator();
        /// <summary>
        /// Consulted by AddTabPage and RemoveTabPage for the selected index once the list has
        /// changed.
        /// </summary>
        [SerializeField]
        private readonly SelectedIndexCalculator _indexCalculator = new SelectedIndexCalculator();
        #endregion

        #region Processor
        [SerializeField]
        private OptionSizeProcessor _optionSizeProcessor;
        [SerializeField]
        private OptionSpacingProcessor _optionSpacingProcessor;
        [SerializeField]
        private OptionSizeTypeProcessor _optionSizeTypeProcessor;
        [SerializeField]
        private OptionDirection _optionDirection;
        [SerializeField]
        private ContainerDirection _containerDirection;
        [SerializeField]
        private RectTransform _tabControlRectTransform;
        #endregion

        #region 方向排布相关平台变量
        /// <summary>
        /// 上一个排列方向
        /// </summary>
        private Direction _previousDirection = Direction.Horizontal;
        #endregion

        #region Unity消息

        /// <summary>
        /// Wires up the toggles of pages that already exist when the component wakes, such as pages
        /// restored from serialized data.
        /// </summary>
        protected override void Awake()
        {
            RegisterOptionsHandler();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            // Every resize re-checks whether the options fit; while _tabControlRectTransform is
            // unset, UpdateTabcontrolSize returns at once.
            UpdateTabcontrolSize();
        }

        public void Initialize()
        {
            // The roots are created first because each processor below is built around OptionRoot
            // or ContextRoot; the setters and SetDirection call these processors.
            OptionRoot = _optionRootCreator.Create(gameObject, _direction);
            ContextRoot = _contextRootCreator.Create(gameObject, _direction);
            _optionSpacingProcessor = new OptionSpacingProcessor(OptionRoot);
            _optionSizeTypeProcessor = new OptionSizeTypeProcessor(this, OptionRoot);
            _optionSizeProcessor = new OptionSizeProcessor(OptionRoot);
            _optionDirection = new OptionDirection(this, OptionRoot);
            _containerDirection = new ContainerDirection(ContextRoot);
            _tabControlRectTransform = gameObject.GetComponent<RectTransform>();
        }
        #endregion

        #region 属性

        public TabPageControlEvent OnValueChanged
        {
            get
            {
                return _onValueChanged;
            }
            set
            {
                _onValueChanged = value;
            }
        }

        public int CurrentSelectedIndex
        {
            get
            {
                return _currentSelectedIndex;
            }
            set
            {
                if (!IsIndexValid(value))
                {
                    return;
                }

                // Setting isOn first lets the ToggleGroup switch the other options off; if
                // onValueChanged fires, OnToggleHandler already switches the page, and the
                // following ApplySelectedChanged returns because the index matches. On an empty
                // list the value is ignored, and an out-of-range value throws from IsIndexValid.
                TabPageList[value].Option.isOn = true;
                ApplySelectedChanged(value);
            }
        }

        /// <summary>
        /// 能够过编辑器设置的排列方向
        /// </summary>
        /// <value>The direction.</value>
        public Direction Direction
        {
            get
            {
                return _direction;
            }
            set
            {
                // The direction is applied first so that the size check and the refresh see the
                // new layout.
                SetDirection(value);
                UpdateTabcontrolSize();
                ForceRefresh();
            }
        }

        public float OptionSpacing
        {
            get
            {
                return _optionSpacing;
            }
            set
            {
                // A negative spacing is rejected before any state changes.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("标签页间隔值不可小于0");
                }
                _optionSpacing = value;

                // Spacing is part of the strip length, so after the processor applies it the size
                // is recomputed.
                _optionSpacingProcessor.SetSpacing(value, _direction);

                UpdateTabcontrolSize();
                ForceRefresh();
            }
        }

        [Obsolete("该功能在该版本暂时不对外开放")]
        public Vector2 OptionSize
        {
            get
            {
                return _optionSize;
            }
            set
            {
            }
        }

        public HorizontalPosition HorizontalPosition
        {
            get
            {
                return _horizontalPosition;
            }
            set
            {
                // The position is stored only after the direction check passes; VerticalPosition
                // below follows the same rule for a vertical strip.
                if (_direction != Direction.Horizontal)
                {
                    throw new NotSupportedException($"仅在选项条设置为水平的状态下该设置有效，当前方向为{Direction}");
                }
                _horizontalPosition = value;
                _optionDirection.SetHorizontalPosition(value);
            }
        }

        public VerticalPosition VerticalPosition
        {
            get
            {
                return _verticalPosition;
            }
            set
            {
                if (_direction != Direction.Vertical)
                {
                    throw new NotSupportedException($"仅在选项条设置为垂直的状态下该设置有效，当前方向为{Direction}");
                }
                _verticalPosition = value;
                _optionDirection.SetVerticalPosition(value);
            }
        }

        #region 事件
        public TabPageWillChangeEvent OnTabPageWillAdd
        {
            get
            {
                return _onTabPageWillAdd;
            }
            set
            {
                _onTabPageWillAdd = value;
            }
        }

        public TabPageChangedEvent OnTabPageAdded
        {
            get
            {
                return _onTabPageAdded;
            }
            set
            {
                _onTabPageAdded = value;
            }
        }

        public TabPageWillChangeEvent OnTabPageWillRemove
        {
            get
            {
                return _onTabPageWillRemove;
            }
            set
            {
                _onTabPageWillRemove = value;
            }
        }

        public TabPageChangedEvent OnTabPageRemoved
        {
            get
            {
                return _onTabPageRemoved;
            }
            set
            {
                _onTabPageRemoved = value;
            }
        }
        #endregion

        [Obsolete("该功能在该版本暂时不对外开放")]
        public OptionSizeType OptionSizeType
        {
            get
            {
                return _optionSizeType;
            }
            set
            {
                _optionSizeType = value;
                // SetDirection reassigns this property, so the size type is applied again for each
                // new direction.
                _optionSizeTypeProcessor.SetSizeType(_direction, value);
            }
        }

        public bool AutoExpandTabcontrolSize
        {
            get
            {
                return _autoExpandTabcontrolSize;
            }
            set
            {
                _autoExpandTabcontrolSize = value;
            }
        }

        [SerializeField]
        private float _step = 0.1f;

        /// <summary>
        /// The share of the option strip's normalized position that a navigation button moves it.
        /// </summary>
        public float Step
        {
            get
            {
                return _step;
            }
            set
            {
                _step = value;
            }
        }

        #endregion

        #region 公共方法
        /// <summary>
        /// 新增一个标签页
        /// </summary>
        public void AddTabPage()
        {
            // Index TabPageCount is the slot after the last page, so this call appends.
            AddTabPage(TabPageCount);
        }

        /// <summary>
        /// 在指定位置插入一个标签页
        /// </summary>
        public void AddTabPage(int index)
        {
            OnTabPageWillAdd?.Invoke(index);

            // Out-of-range requests are clamped, so -3 inserts at the front and any value above
            // the count appends.
            index = Mathf.Clamp(index, 0, TabPageCount);

            #region 创建选项，并为选项添加皮肤
            var optionCreator = new OptionCreator();

            var option = optionCreator.CreateWithSkins(new OptionLocalSkinSuite());
            #endregion

            #region 创建内容，并为内容添加皮肤
            // 创建容器
            var containerCreator = new ContainerCreator();

            var context = containerCreator.CreateWithSkins(new ContainerLocalSkinSuite());

            #endregion

            // The option object must carry a Toggle; TabPage throws on null.
            var toggle = option.GetComponent<Toggle>();
            var tabPage = new TabPage(toggle, context, index);

            // 设置是否显示
            context.SetActive(index == CurrentSelectedIndex);

            #region 需要临时添加的组件

            // 因改变选项卡尺寸大小而需要的相应处理

            var sizeChangeDetector = toggle.GetComponent<OptionSizeChangeDetector>();
            // A size change in any option later re-runs the fit check.
            sizeChangeDetector.OnOptionSizeChange.AddListener(UpdateTabcontrolSize);
            #endregion

            #region 需要临时调整的内容

            // 因选项条兼容垂直排列而需要翻转尺寸大小
            if (Direction == Direction.Vertical)
            {
                // In a vertical strip the new option's size is flipped to match the layout.
                _optionDirection.FlipOptionSize(toggle.gameObject);
            }
            #endregion

            // 新增标签页
            TabPageList.Insert(index, tabPage);

            // A page inserted at the selected index is shown in place of the page it pushes back.
            if (TabPageCount > 1 && index == _currentSelectedIndex)
            {
                // Example: pages A, B, C with B selected at 1; AddTabPage(1) inserts the new page
                // at 1 with its container already active, and B, now at 2, is hidden and the event
                // reports 1. The first page ever added skips this branch because the count is then
                // 1.
                TabPageList[index + 1].Container.SetActive(false);
                OnValueChanged?.Invoke(index);
            }

            // 重新注册处理器
            RegisterOptionsHandler();

            // 更新当前选中的索引值
            CurrentSelectedIndex = _indexCalculator.GetNewIndexWhenAdd(index, _currentSelectedIndex);

            // This parents the new option and container under the roots and registers the option
            // with OptionRoot's ToggleGroup, throwing if that group is missing; the selected
            // container is then moved last so it draws on top.
            RefreshLayout(tabPage);
            // SetParent appends the option at the end, so it runs first and this then moves the
            // option to its list position under OptionRoot.
            toggle.transform.SetSiblingIndex(index);

            // The size check and the refresh come last so that they see the page in place.
            UpdateTabcontrolSize();
            ForceRefresh();

            OnTabPageAdded?.Invoke(tabPage);
        }

        /// <summary>
        /// 移除最后一个标签页
        /// </summary>
        public void RemoveTabPage()
        {
            // On an empty list this passes -1, and IsIndexValid returns false before its range
            // checks, so the call does nothing.
            RemoveTabPage(TabPageCount - 1);
        }

        /// <summary>
        /// 移除指定位置的标签页
        /// </summary>
        public void RemoveTabPage(int index)
        {
            // An empty list returns quietly; a negative or too-large index throws.
            if (!IsIndexValid(index))
            {
                return;
            }

            // At least one page must remain; a single page with a valid index throws here.
            if (!(TabPageCount > 1))
            {
                throw new NotSupportedException("选项卡控件需至少保留一个选项");
            }

            OnTabPageWillRemove?.Invoke(index);

            var tabPage = TabPageList[index];

            if (tabPage == null)
            {
                throw new ArgumentNullException("tabPage");
            }

            // A page whose option or container is already gone stays in the list untouched.
            if (tabPage.Option == null || tabPage.Container == null)
            {
                return;
            }

            // Both objects are destroyed at once, before the list entry is dropped and before the
            // size pass below.
            UnityEngine.Object.DestroyImmediate(tabPage.Option.gameObject);
            UnityEngine.Object.DestroyImmediate(tabPage.Container);
            TabPageList.Remove(tabPage);

            // Every page after index has moved down by one while its wrapper still holds the old
            // index, so the handlers are registered again.
            RegisterOptionsHandler();

            // 更新当前选中的索引值
            // The list has already shrunk, so the new index is applied directly: the selected page
            // moved forward, or the selected page was removed and another one is shown.
            var selectedChanged = index <= _currentSelectedIndex;
            _currentSelectedIndex = _indexCalculator.GetNewIndexWhenSub(index, _currentSelectedIndex);
            // The new index is applied directly rather than through the setter, so this also works
            // when the calculated index equals the old one. Setting isOn may still call
            // OnToggleHandler, which finds the index unchanged and returns.
            TabPageList[_currentSelectedIndex].Container.SetActive(true);
            TabPageList[_currentSelectedIndex].Option.isOn = true;
            // Removing a page after the selected one leaves the selection unchanged, so no event
            // is raised.
            if (selectedChanged)
            {
                OnValueChanged?.Invoke(_currentSelectedIndex);
            }

            // The page's objects are destroyed, and destroyed Unity objects compare equal to null,
            // so both layout helpers return and only the selected container is moved last.
            RefreshLayout(tabPage);

            UpdateTabcontrolSize();
            ForceRefresh();

            // Listeners get the removed page object, whose option and container are already
            // destroyed.
            OnTabPageRemoved?.Invoke(tabPage);
        }

        /// <summary>
        /// 隐藏指定位置的标签页
        /// </summary>
        public void HideTabPage(int index)
        {
            // Only index 0 is checked here: with a single page, hiding it throws.
            if (index == 0 && !(TabPageCount > 1))
            {
                throw new NotSupportedException("在只有一个标签页的情况下，不允许将其隐藏");
            }

            // Hiding turns off both the option and its container.
            SetTabPageActiveStaus(index, false);

            // When the shown page is hidden, the nearest visible page at or below index is chosen,
            // and the upward search runs only if none is found. Example: pages 0..3 with 1 already
            // hidden and 2 selected; hiding 2 makes the first loop skip 2 and 1 and select 0.
            if (index == CurrentSelectedIndex)
            {
                for (int previous = index; previous >= 0; previous--)
                {
                    if (!TabPageList[previous].Option.gameObject.activeSelf)
                    {
                        continue;
                    }

                    CurrentSelectedIndex = previous;
                    return;
                }

                // This starts again at index, which is hidden and so skipped.
                for (int next = index; next < TabPageCount; next++)
                {
                    if (!TabPageList[next].Option.gameObject.activeSelf)
                    {
                        continue;
                    }

                    CurrentSelectedIndex = next;
                    return;
                }
            }
        }

        /// <summary>
        /// 显示指定位置的标签页
        /// </summary>
        public void ShowTabPage(int index)
        {
            SetTabPageActiveStaus(index, true);
            // Reassigning the current index sets the selected option's isOn again;
            // ApplySelectedChanged returns early because the index is unchanged.
            CurrentSelectedIndex = _currentSelectedIndex;
        }
        #endregion

        #region 私有成员
        /// <summary>
        /// 注册选项值改变的处理器
        /// </summary>
        private void RegisterOptionsHandler()
        {
            for (int index = 0; index < TabPageCount; index++)
            {
                var toggle = TabPageList[index].Option;
                // RemoveAllListeners clears every runtime listener on the toggle, so repeated
                // calls leave one wrapper per toggle, bound to its current index.
                toggle.onValueChanged.RemoveAllListeners();

                var delegateWrapper = new ToggleDelegateWrapper(this, index);
                toggle.onValueChanged.AddListener(delegateWrapper.Handler);
            }
        }

        /// <summary>
        /// 所选的值发生改变
        /// </summary>
        /// <param name="index">Index.</param>
        public void OnToggleHandler(bool isOn, int index)
        {
            // A toggle turning off is ignored; in the ToggleGroup, the toggle turning on drives
            // the switch.
            if (isOn)
            {
                ApplySelectedChanged(index);
            }
        }

        /// <summary>
        /// 应用所选状态发生变化
        /// </summary>
        private void ApplySelectedChanged(int index)
        {
            // Reselecting the current index does nothing and raises no event.
            if (_currentSelectedIndex == index)
            {
                return;
            }

            // The new container is shown and moved last, so it draws above its siblings, before
            // the old one is hidden.
            TabPageList[index].Container.SetActive(true);

            TabPageList[index].Container.transform.SetAsLastSibling();
            TabPageList[_currentSelectedIndex].Container.SetActive(false);
            _currentSelectedIndex = index;

            OnValueChanged?.Invoke(index);
        }

        /// <summary>
        /// 设置组件活跃状态
        /// </summary>
        private void SetTabPageActiveStaus(int index, bool active)
        {
            if (!IsIndexValid(index))
            {
                return;
            }

            if (TabPageCount < 1)
            {
                return;
            }

            var tabPage = TabPageList[index];

            if (tabPage == null)
            {
                throw new ArgumentNullException("tabPage");
            }

            if (tabPage.Option == null || tabPage.Container == null)
            {
                return;
            }

            // Comparing with activeSelf avoids toggling a page already in the requested state,
            // also while the tab control itself is inactive.
            if(tabPage.Option.gameObject.activeSelf == active)
            {
                return;
            }

            tabPage.Option.gameObject.SetActive(active);
            // Only the selected page shows its container.
            tabPage.Container.gameObject.SetActive(active && index == _currentSelectedIndex);
        }

        /// <summary>
        /// 设置排列方向
        /// </summary>
        private void SetDirection(Direction value)
        {
            // _direction is set first because the OptionSpacing and OptionSizeType setters called
            // below read it.
            _direction = value;

            // Both processors get the old and the new direction; _previousDirection is updated
            // only after them and after the setters below.
            _optionDirection.SetDirection(value, _previousDirection);
            _containerDirection.SetDirection(value, _previousDirection);

            // Reassigning through the setters applies spacing and size type again for the new
            // direction; the spacing setter also recomputes the size and cycles the object.
            OptionSpacing = _optionSpacing;

            OptionSizeType = _optionSizeType;

            _previousDirection = value;

            // The navigation object is optional: Find returns null when it is missing.
            var nav = transform.Find("OptionContainer/Viewport/Navigation")?.GetComponent<NavigationBehavior>();
            nav?.UpdateLayout();
        }

        /// <summary>
        /// 刷新布局
        /// </summary>
        private void RefreshLayout(TabPage tabPage)
        {
            if (tabPage == null)
            {
                return;
            }

            // The container goes under ContextRoot and the option under OptionRoot.
            SetCotainerLayout(tabPage.Container, ContextRoot.transform);
            SetOptionLayout(tabPage.Option, OptionRoot.transform);

            // The selected container is drawn last so it sits on top of the others.
            TabPageList[CurrentSelectedIndex].Container.transform.SetAsLastSibling();
        }

        /// <summary>
        /// 设置内容的布局
        /// </summary>
        private void SetCotainerLayout(GameObject container, Transform contextParentTransform)
        {
            if (container == null || contextParentTransform == null)
            {
                return;
            }

            // The container's local transform is reset and it is stretched to fill the content
            // root, with anchors from 0 to 1 and zero offsets.
            container.transform.SetParent(contextParentTransform);
            container.transform.localPosition = Vector3.zero;
            container.transform.localScale = Vector3.one;
            container.transform.localRotation = Quaternion.Euler(Vector3.zero);

            var rtm = container.GetComponent<RectTransform>();
            if (rtm != null)
            {
                rtm.anchorMax = Vector2.one;
                rtm.anchorMin = Vector2.zero;
                rtm.offsetMax = Vector2.zero;    //正数右边扣右边  
                rtm.offsetMin = Vector2.zero;   //正数左边扣右边
                rtm.anchoredPosition3D = Vector3.zero;
            }
        }

        /// <summary>
        /// 设置选项的布局
        /// </summary>
        private void SetOptionLayout(Toggle toggle, Transform toggleParentTransform)
        {
            if (toggle == null || toggleParentTransform == null)
            {
                return;
            }

            toggle.transform.SetParent(toggleParentTransform);
            toggle.transform.localPosition = Vector3.zero;
            toggle.transform.localScale = Vector3.one;
            toggle.transform.localRotation = Quaternion.Euler(Vector3.zero);

            // The option root must carry a ToggleGroup; joining it makes turning one option on
            // turn the others off.
            var group = toggleParentTransform.GetComponent<ToggleGroup>();
            if (group == null)
            {
                throw new NotSupportedException("缺少ToggleGroup组件，这将导致选项之间的切换出现问题");
            }
            toggle.group = group;
            group.RegisterToggle(toggle);
        }

        /// <summary>
        /// 索引值是否有效
        /// </summary>
        private bool IsIndexValid(int index)
        {
            // An empty list returns false before the range checks, so no index throws then.
            if (TabPageCount == 0)
            {
                return false;
            }

            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("索引值不可以小于0");
            }

            if (TabPageCount <= index)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            return true;
        }

        private void ForceRefresh()
        {
            // The object is cycled off and on so its components run their disable and enable
            // handlers, then the original activeSelf is restored, so an inactive control stays
            // inactive.
            var status = gameObject.activeSelf;
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            gameObject.SetActive(status);
        }

        /// <summary>
        /// 基于选项按照排列方向的尺寸总和，来更新选项卡的尺寸总和
        /// </summary>
        private void UpdateTabcontrolSize()
        {
            // Nothing is measured without pages or without the control's RectTransform.
            if (TabPageList == null || TabPageList.Count == 0 || _tabControlRectTransform == null)
            {
                return;
            }

            // Sizes are added on both axes; the sum across the strip is dropped below, since the
            // options share one row or column there.
            var tabControlSize = Vector2.zero;
            foreach (var tabPage in TabPageList)
            {
                var option = tabPage.Option?.GetComponent<RectTransform>();
                if (option == null)
                {
                    continue;
                }

                // Options without a RectTransform are skipped.
                tabControlSize += option.sizeDelta;
            }


            // (int)Direction picks the Vector2 axis along the strip and 1 - (int)Direction the
            // other, so the enum must map to 0 and 1. Example with (int)Direction 0: three 120x40
            // options and spacing 10 give x = 360 + 2*10 = 380, and y is then set to 0.
            tabControlSize[(int)Direction] += (TabPageCount - 1) * OptionSpacing;
            tabControlSize[1 - (int)Direction] = 0;

            if (AutoExpandTabcontrolSize)
            {
                // The cross axis is 0, so Max takes it from TabControlDefine.TabControlSize; along
                // the strip the control grows to fit but never below that default.
                _tabControlRectTransform.sizeDelta = Vector2.Max(tabControlSize, TabControlDefine.TabControlSize);
            }
            else
            {
                var navTf = transform.Find("OptionContainer/Viewport/Navigation");
                // Navigation is needed when the summed length is greater than the control's own
                // sizeDelta along the strip; the navigation object is optional, and if it is
                // missing only the SetActive call is skipped.
                var status = tabControlSize[(int)Direction] > _tabControlRectTransform.sizeDelta[(int)Direction];

                OnNavigationStatusChanged?.Invoke(status);

                navTf?.gameObject?.SetActive(status);
            }
        }
        #endregion
    }
}
