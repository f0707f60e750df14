using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 相册滚动条
    /// </summary>
    public class AlbumThumbScrollview : MonoBehaviour
    {
        /// <summary>
        /// 当前滚动实例
        /// </summary>
        public List<Button> Items { get; set; } = new List<Button>();

        /// <summary>
        /// Set in Init and reused by every resize and page step.
        /// </summary>
        private Transform _content;
        private RectTransform _contentRect;
        private Button _lbtn; // 上一页按钮
        private Button _rbtn; // 下一页按键

        /// <summary>
        /// 向前翻页时触发
        /// </summary>
        public Action OnLeftButtonClick;
        /// <summary>
        /// 向后翻页时触发
        /// </summary>
        public Action OnRightButtonClick;

        #region Public Expose Proptery
        /// <summary>
        /// Default thumbnail size; each item created by AddItems gets this as its sizeDelta.
        /// </summary>
        private Vector2 _itemSize = new Vector2(60f, 40f);
        /// <summary>
        /// 图标的缩略图大小
        /// </summary>
        public Vector2 ItemSize
        {
            get { return _itemSize; }
            // Resizes the existing children at once, so this setter needs Init (run from Awake) to
            // have found the content first.
            set
            {
                _itemSize = value;
                ResizeChildItems();
            }
        }
        /// <summary>
        /// 滚动的步长
        /// </summary>
        public float Step { get; set; } = 40f; // 滚动步长
        #endregion

        #region Method
        /// <summary>
        /// 图片缩放时动态缩放子物体的大小
        /// </summary>
        private void ResizeChildItems()
        {
            // Walks every child of the content, not just those in Items, so any other children are
            // resized too.
            for (int i = 0; i < _content.childCount; i++)
            {
                _content.GetChild(i).GetComponent<RectTransform>().sizeDelta = ItemSize;
            }
        }

        private void Awake()
        {
            // References are looked up in Awake so they exist before Start registers the button
            // listeners.
            Init();
        }

        private void Init()
        {
            // The children must be named exactly "Left" and "Right", and a ContentSizeFitter must
            // sit below this object; otherwise Find or GetComponent yields null here.
            _lbtn = transform.Find("Left").GetComponent<Button>();
            _rbtn = transform.Find("Right").GetComponent<Button>();
            _content = GetComponentInChildren<ContentSizeFitter>().transform;
            _contentRect = _content.GetComponent<RectTransform>();
        }

        private void Start()
        {
            // Listeners are added once, in Start; calling Start again would register each handler
            // twice.
            _lbtn.onClick.AddListener(OnPrePage);
            _rbtn.onClick.AddListener(OnNextPage);
        }

        /// <summary>
        /// 计算滚动的步长
        /// 内容区域的大小为摄像机区域 - 左右按钮的区域 设置可视区域为其宽 / 图片的宽度 = n 再 n * table的间距 = width
        /// width 做为过渡值求得步长
        /// #验证目前是通过代码方式自动计算的宽度
        /// </summary>
        private void CaculateStep()
        {
            // The step is recomputed on every click, so changes to the Album width, arrow sizes or
            // spacing take effect without a reset.
            var space = _contentRect.GetComponent<HorizontalLayoutGroup>().spacing;//获取content下的layout横向间距
            var albumSize = GetComponentInParent<Album>().GetComponent<RectTransform>().sizeDelta;//获取目标上层Album组件脚本的宽度
            var leftBtnSize = _lbtn.GetComponent<RectTransform>().sizeDelta; // 获取左箭头宽度
            var rightBtnSize = _rbtn.GetComponent<RectTransform>().sizeDelta; // 获取右箭头宽度
            // Example: an Album 300 wide with two 30-wide arrows leaves 240 visible.
            var visibleAreaWidth = albumSize.x - (leftBtnSize.x + rightBtnSize.x); // 可通过拖拽检视器改变滑动区域的宽度
            // Counts only whole items that fit. With item 60 and spacing 2, floor(240 / 62) = 3.
            var itemsPerPage = Mathf.Floor(visibleAreaWidth / (ItemSize.x + space));
            // That gives a step of 62 * 3 = 186, so one page moves by exactly three items.
            Step = (ItemSize.x + space) * itemsPerPage;
        }

        /// <summary>
        /// 逻辑：points索引 即界面上显示是从 左porints.x == 0 阔r于0 为下一
        /// 如果content的位置小于0 说明可以调过长度 往左跳 
        /// 如果content的位置 大于0 说明就先走，直接置0 显示当前 禁止再往左继续边取值
        /// </summary>
        private void OnPrePage()
        {
            // Content x is 0 at the first item and grows more negative as the view pages forward.
            CaculateStep();
            // The left handler fires only when there is something to the left.
            if (_contentRect.anchoredPosition.x < 0f)
            {
                _contentRect.anchoredPosition = new Vector2(_contentRect.anchoredPosition.x + Step, 0f);
                OnLeftButtonClick?.Invoke();
            }
            // If a step overshoots past 0, x is snapped back to 0, so the view never scrolls
            // beyond the first item.
            if (_contentRect.anchoredPosition.x > 0f)
            {
                _contentRect.anchoredPosition = Vector2.zero;
            }
        }

        /// <summary>
        /// 逻辑：points索引 即界面上显示是从 左porints.x == 0 阔r于0 为下一
        /// 如果content的位置大于负向width 继续调用-> 定界面到当前item 并禁止向下继续执行滚动条件
        /// 否则如果大于-width 就接着运行，否则就截定 end索引 停止滚动
        /// </summary>
        private void OnNextPage()
        {
            CaculateStep();
            // The last page ends where the content's right edge meets the viewport's: x never
            // goes below the viewport width less the content width (0 when all items fit).
            var end = Mathf.Min(0f, _content.parent.GetComponent<RectTransform>().rect.width - _contentRect.rect.width);
            // Positions beyond that end are pulled back to it before the step is applied.
            if (_contentRect.anchoredPosition.x < end)
            {
                _contentRect.anchoredPosition = new Vector2(end, 0f);
            }
            // At x == end nothing moves and OnRightButtonClick is not raised.
            if (_contentRect.anchoredPosition.x > end)
            {
                _contentRect.anchoredPosition = new Vector2(Mathf.Max(_contentRect.anchoredPosition.x - Step, end), 0f);
                OnRightButtonClick?.Invoke();
            }
        }
        #endregion

        #region EXPOSE
        public void AddItems(List<Sprite> data)
        {
            // Old buttons are destroyed first, so calling this repeatedly replaces the items
            // rather than appending to them.
            ClearItems();
            for (var i = 0; i < data.Count; i++)
            {
                var item = new GameObject("Item");

                #region 组件注册
                var img = item.AddComponent<Image>();
                var button = item.AddComponent<Button>();
                var itemCompoment = item.AddComponent<ThumbItem>();

                itemCompoment.Index = i;
                itemCompoment.Sprite = data[i];
                #endregion

                // After reparenting, scale and z are reset, because SetParent keeps world values
                // by default and those would distort the item under a scaled canvas.
                item.transform.SetParent(_content);

                #region Variable
                var rect = item.GetComponent<RectTransform>();
                #endregion

                #region Position Setting
                rect.sizeDelta = ItemSize;
                item.transform.localScale = Vector3.one;
                rect.anchoredPosition3D = new Vector3(rect.anchoredPosition.x, rect.anchoredPosition.y, 0);
                #endregion
                // Only buttons created here are tracked, and ClearItems removes only these.
                Items.Add(button);
            }
        }

        /// <summary>
        /// 当前点击的index索引
        /// </summary>
        /// <param name="index">点击的索引</param>
        /// <returns>返回所点击的索引</returns>
        public int CurrentClickIndex(int index)
        {
            return index;
        }

        /// <summary>
        /// 删除当前所有图像帧
        /// </summary>
        private void ClearItems()
        {
            for(int i=0;i<Items.Count;i++)
            {
                // DestroyImmediate removes each child at once, so the content's childCount is
                // already lower when new items are added in the same frame.
                DestroyImmediate(Items[i].gameObject);
            }
            Items.Clear();
        }
        #endregion
    }
}
