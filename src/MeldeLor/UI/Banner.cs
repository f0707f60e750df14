/*
 * Drives an image carousel built under this object: a BannerManager fed with the view and the item
 * template does the layout and looping, while a Pagination strip and a ThumbScrollview strip offer
 * direct jumps. Awake first gathers the child components, then assigns WindowType and AxisType to
 * themselves so their setters run with those references in place. Most setters end in _mgr.Init
 * with _itemCount and Sprites, so changing the window type, page count, axis, looping or sprites
 * rebuilds the carousel. Update advances the loop every frame, and every jump, from a page dot or
 * a thumbnail, goes through JumpToPage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    [DisallowMultipleComponent]
    public class Banner : MonoBehaviour
    {
        private bool _isSelect = false;

        // 图像轮显示窗口总类型[只有在一个Item的前提窗口]
        public enum BannerWindowType
        {
            Single,
            Multi,
            Thumb
        }

        // 多个item时显示窗口类型
        public enum BannerMultilPageType
        {
            Three,
            Five,
            Seven,
            Nine,
            Elevent
        }

        /// <summary>
        /// Single shows one item with the page dots, Multi shows an odd count chosen by
        /// MultilPageType, and Thumb shows one item with the thumbnail strip in place of the page
        /// dots.
        /// </summary>
        private BannerWindowType _windowType = BannerWindowType.Single;

        /// <summary>
        /// 窗口属性
        /// </summary>
        public BannerWindowType WindowType
        {
            get { return _windowType; }
            set
            {
                // The store comes before the switch so that setters reached from it, such as
                // MultilPageType, already see the new type; they touch _thumbView, _pagination and
                // _view, which are null until Init has run.
                _windowType = value;
                switch (_windowType)
                {
                    case BannerWindowType.Single:
                        SetSingleWindow();
                        break;
                    case BannerWindowType.Multi:
                        SetMultiWindow();
                        break;
                    case BannerWindowType.Thumb:
                        SetThumbWindow();
                        break;
                }
            }
        }

        /// <summary>
        /// 设置单个窗口
        /// </summary>
        private void SetSingleWindow()
        {
            _thumbView.gameObject.SetActive(false);
            _pagination.gameObject.SetActive(true);
            _view.LerpDuration = 0.01f;//设置归位时间，否则影响滑动效果
            // ConsoleShowItem(0) sets _itemCount to 2 * 0 + 1 = 1 and rebuilds the carousel.
            ConsoleShowItem(0);
        }

        private void SetThumbWindow()
        {
            _pagination.gameObject.SetActive(false);
            _thumbView.gameObject.SetActive(true);
            _view.LerpDuration = 0.01f;
            ConsoleShowItem(0);
        }

        private void SetMultiWindow()
        {
            _thumbView.gameObject.SetActive(false);
            _pagination.gameObject.SetActive(true);
            _view.LerpDuration = 0.2f;
            // The self-assignment reruns the MultilPageType setter now that WindowType is Multi,
            // so the item count is set and the axis reapplied.
            MultilPageType = MultilPageType;
        }


        private BannerMultilPageType _multilPageType = BannerMultilPageType.Three;

        /// <summary>
        /// 多个Item的类型[3,5,7,9,11]都为显示其中一个配图
        /// 注：如果为多个Item的情况下 前提条件是WindowType的类型属于Multi
        /// </summary>
        public BannerMultilPageType MultilPageType
        {
            get { return _multilPageType; }
            set
            {
                // The value is kept even outside Multi mode and takes effect the next time
                // WindowType becomes Multi.
                _multilPageType = value;
                if (WindowType != BannerWindowType.Multi)
                    return;
                // ConsoleShowItem(n) yields 2n + 1 items: Three passes 1 for 3 items, Seven passes
                // 3 for 7, Elevent passes 5 for 11.
                switch (_multilPageType)
                {
                    case BannerMultilPageType.Three:
                        ConsoleShowItem(1);
                        break;
                    case BannerMultilPageType.Five:
                        ConsoleShowItem(2);
                        break;
                    case BannerMultilPageType.Seven:
                        ConsoleShowItem(3);
                        break;
                    case BannerMultilPageType.Nine:
                        ConsoleShowItem(4);
                        break;
                    case BannerMultilPageType.Elevent:
                        ConsoleShowItem(5);
                        break;
                }
                // Reassigning AxisType pushes the axis to the view, rebuilds again and restyles
                // the page and thumbnail strips.
                AxisType = AxisType;
            }
        }

        private LoopDirection _direction = LoopDirection.Forward;

        private AxisType _axisType = AxisType.Horizontal;
        /// <summary>
        /// 最外层的滚动方向
        /// </summary>
        public AxisType AxisType
        {
            get { return _axisType; }
            set
            {
                // This setter writes _view.Axis, so _view is looked up again if it is still null.
                CheckViewRefrence(); // 检查与背景图层面板的引用
                _axisType = value;
                _view.Axis = _axisType;
                RefreshData();

                CheckAxisEffectToPaginAndThumb(); // 检查方向对分页条与切图条的影响
            }
        }

        /// <summary>
        /// 检查最外层滚动条的方向对分页条栏切图画面的影响
        /// </summary>
        private void CheckAxisEffectToPaginAndThumb()
        {
            // Any axis other than these two leaves both strips as they are.
            switch (AxisType)
            {
                case AxisType.Horizontal:
                    ThumbHorStyle();
                    PaginHorStyle();
                    break;
                case AxisType.Vertical:
                    ThumbVerStyle();
                    PaginVerStyle();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 切图条设置为水平样式
        /// </summary>
        private void ThumbHorStyle()
        {
            RectTransform rect = _thumbView.gameObject.GetComponent<RectTransform>();
            HorStyle(rect);
        }

        /// <summary>
        /// 下面分页条设置为水平样式
        /// </summary>
        private void PaginHorStyle()
        {
            RectTransform rect = _pagination.gameObject.GetComponent<RectTransform>();
            HorStyle(rect);
        }

        /// <summary>
        /// 切图条设置为垂直样式
        /// </summary>
        private void ThumbVerStyle()
        {
            RectTransform rect = _thumbView.gameObject.GetComponent<RectTransform>();
            // In vertical mode the thumbnail strip is pinned to the top-left corner with no offset
            // and turned -90 degrees.
            VerStyle(rect, new Vector2(0f, 1f), new Vector2(0f, 1f), new Vector2(0f, 1f), new Vector3(0f, 0f, -90f));
        }

        /// <summary>
        /// 分页条设置为垂直样式
        /// </summary>
        private void PaginVerStyle()
        {
            RectTransform rect = _pagination.gameObject.GetComponent<RectTransform>();
            // The page strip goes to the top-right corner and is turned 90 degrees, opposite to
            // the thumbnail strip.
            VerStyle(rect, Vector2.one, Vector2.one, Vector2.one, new Vector3(0f, 0f, 90f));
        }

        /// <summary>
        /// 把指定矩形的位置设置为竖直模式
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="anchorMax"></param>
        /// <param name="anchorMin"></param>
        /// <param name="pivot"></param>
        /// <param name="euler"></param>
        private void VerStyle(RectTransform rect, Vector2 anchorMax, Vector2 anchorMin, Vector2 pivot, Vector3 euler)
        {
            rect.anchorMax = anchorMax;
            rect.anchorMin = anchorMin;
            rect.pivot = pivot;
            rect.anchoredPosition3D = Vector3.zero;
            rect.transform.localRotation = Quaternion.Euler(euler);
        }

        /// <summary>
        /// 把指定矩形的位置设置为水平模式
        /// </summary>
        /// <param name="rect"></param>
        private void HorStyle(RectTransform rect)
        {
            rect.anchorMax = new Vector2(0.5f, 0f);
            rect.anchorMin = new Vector2(0.5f, 0f);
            rect.pivot = new Vector2(0.5f, 0f);
            // Anchor and pivot at the bottom centre with y -30 put the strip's bottom edge 30
            // units below the banner's bottom edge.
            rect.anchoredPosition3D = new Vector3(0f, -30f, 0f);
            rect.transform.localRotation = Quaternion.identity;
        }

        private bool _loopPlay = false;
        /// <summary>
        /// 是否循环
        /// </summary>
        public bool LoopPlay
        {
            get { return _loopPlay; }
            set
            {
                CheckViewRefrence(); // 检查与视图的引用
                _loopPlay = value;
                // The view's Loop flag follows this value both ways, but the carousel is rebuilt
                // only when looping is switched on and there is at least one item and one sprite.
                _view.Loop = _loopPlay;
                if (_loopPlay)
                {
                    if (_itemCount > 0 && Sprites.Count > 0) // 如果循环播放项大于0 且图片项也大于0
                        InitBanner(); // 初始化轮播项
                }
            }
        }
        
        /// <summary>
        /// Only ConsoleShowItem changes this, always to 2n + 1, so the count stays odd; the default
        /// 1 matches Single mode.
        /// </summary>
        private int _itemCount = 1;
        
        private List<Sprite> _sprites = new List<Sprite>();
        /// <summary>
        /// 替换图片数据集
        /// </summary>
        public List<Sprite> Sprites
        {
            get { return _sprites; }
            set
            {
                _sprites = value;
                // An empty list is stored but nothing else changes, so the previous thumbnails and
                // page count remain.
                if (Sprites.Count > 0)
                {
                    var itemTemp = transform.Find("ItemTemp").gameObject; // 滚动条用的底图节点
                    // The template keeps the tint given at creation until sprites arrive; white
                    // lets the sprites show in their own colours.
                    itemTemp.GetComponent<Image>().color = Color.white;
                    RefreshData(); // 刷新当前数据集
                    _pagination.Amount = Sprites.Count; // 同时下面的栏目条按钮个数与滚动条
                    // The thumbnails are created first because their buttons must exist before
                    // listeners can be attached.
                    _thumbView.AddItems(Sprites); // 添加切图视图项
                    RegistThumbviewBtns(_thumbView.Items); // 注册切图窗体按钮事件
                }
            }
        }

        /// <summary>
        /// 注册看图窗体切图条按钮事件
        /// </summary>
        /// <param name="data"></param>
        private void RegistThumbviewBtns(IList<Button> data)
        {
            for (var i = 0; i < data.Count; i++)
            {
                // Copying i into index gives each listener its own value; a for-loop variable
                // captured directly is shared by all the closures.
                int index = i;
                data[i].onClick.AddListener(() =>
                {
                    // The target is the ThumbItem.Index read at click time, not the button's
                    // position in the list.
                    JumpToPage(data[index].GetComponent<ThumbItem>().Index);
                });
            }
        }
        /// <summary>
        /// 实例化管理类
        /// </summary>
        private BannerManager<Sprite> _mgr;
        private BannerView _view;
        private BannerItem _item;
        private Pagination _pagination;
        private ThumbScrollview _thumbView;

        void Awake()
        {
            Init(); // 初始化
            // These self-assignments must follow Init, since the setters use the references it
            // fills in.
            WindowType = WindowType; // 在游戏模式下设置输出窗口模式
            AxisType = AxisType; // 在游戏模式中初始化 垂直水平模式        
        }

        private void Init()
        {
            _view = GetComponentInChildren<BannerView>(); // 找到轮播视图
            _item = GetComponentInChildren<BannerItem>();
            // The manager gets the view and item template at construction, then the current count
            // and sprite list.
            _mgr = new BannerManager<Sprite>(_view, _item);
            // 将轮播图的数据类型与代表_view的数据类型初始化
            _mgr.Init(_itemCount,Sprites);
            _pagination = GetComponentInChildren<Pagination>(); // 找到分页条组件
            _thumbView = GetComponentInChildren<ThumbScrollview>(); // 找到切图滚动视图
            
            // 注册游标跳转到当前索引对应的item
            _pagination.OnCurPageChanged.AddListener(JumpToPage);
            // The page dots follow automatic looping and jumps through this callback.
            _mgr.OnLoopAction = OnLoopChangeAction;
        }

        /// <summary>
        /// 当前循环的观察者方法
        /// </summary>
        /// <param name="index"></param>
        private void OnLoopChangeAction(int index)
        {
            // The manager calls this when the carousel moves, so the highlighted page dot follows
            // it.
            _pagination.Cur = index;
        }

        /// <summary>
        /// 检查滚动条视图的引用
        /// </summary>
        private void CheckViewRefrence()
        {
            if (_view == null)
            {
                _view = GetComponentInChildren<BannerView>();
            }
        }
        /// <summary>
        /// 检查是否存在轮播动画
        /// </summary>
        private void CheckMgrRefrence()
        {
            if (_mgr == null)
            {
                // A manager made here has not been given the count or sprites; ConsoleShowItem
                // follows this check with RefreshData.
                _mgr = new BannerManager<Sprite>(_view, _item);
            }
        }

        void Update()
        {
            // Running from Update, the loop advances once per frame through LoopBanner.
            CheckMgrRefrence(); // 检查Mgr的引用
            _mgr.LoopBanner(); // 执行轮播
        }



        /// <summary>
        /// 公共跳转到指定的页面
        /// </summary>
        /// <param name="index"></param>
        public void JumpToPage(int index)
        {
            _mgr.SeekToTargetItem(index); // 所有的快速跳转都要调用这个方法，切图区域按钮，单按钮也会调用这个方法
        }

        /// <summary>
        /// 设置当前显示的Item个数
        /// </summary>
        /// <param name="value"></param>
        private void ConsoleShowItem(int value)
        {
            // Negative counts are ignored and leave _itemCount unchanged; a null Sprites list only
            // logs a warning.
            if (value < 0)
                return;
            if (Sprites == null)
                Debug.LogWarning("Sprites为空");
            // Example: value 2 gives 2 * 2 + 1 = 5 items.
            _itemCount = 2 * value + 1;
            CheckMgrRefrence();
            RefreshData();
        }

        /// <summary>
        /// 刷新的Sprite集当前最大值给实例器
        /// </summary>
        private void RefreshData()
        {
            // RefreshData and InitBanner make the same call, so either one rebuilds the manager
            // from the current count and sprites.
            _mgr.Init(_itemCount, Sprites);
        }

        /// <summary>
        /// 初始化轮播视图
        /// </summary>
        private void InitBanner()
        {
            _mgr.Init(_itemCount,Sprites);
        }

        /// <summary>
        /// 图片动态轮化的步长
        /// </summary>
        /// <param name="step"></param>
        private void SetLoopStep(float step)
        {
            _view.LoopStep = step;
        }

        /// <summary>
        /// 图片View轮化Item的偏移量 当横向多个Item时 允许改变他们之间的距离
        /// </summary>
        /// <param name="value"></param>
        private void SetItemOffset(int value)
        {
            _view.ItemOffset = value;
        }

        private void SetLerpDuration(float value)
        {
            _view.LerpDuration = value;
        }
    }
}
