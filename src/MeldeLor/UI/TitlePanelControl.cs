/* 标题栏组件 TitlePanelControl.cs 
 * 挂载到标题栏Panel，前提是在Custom\TitlePanel中，且命名为Title
 * 挂载这个脚本实现的
 * 1.可拖拽功能
 * 2.点击图片回调
 * 3.标题文字更改 
 * 4.按钮状态回调
 * 5.窗体最大最小化
 * 6.关闭窗体
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace MeldeLor.UI
{

    /// <summary>
    /// 标题栏组件
    /// </summary>
    [Serializable]
    [DisallowMultipleComponent]
    public class TitlePanelControl : MonoBehaviour, IPointerDownHandler, IDragHandler
    {
        /// <summary>
        /// 是否显示图标
        /// </summary>
        [SerializeField] private bool _enableShowIcon = false;
        public bool EnableShowIcon
        {
            get { return _enableShowIcon; }
            set { SetEnabeIcon(value); }
        }
        /// <summary>
        /// 标题文本
        /// </summary>
        [SerializeField] private UnityEngine.UI.Text titleText;
        /// <summary>
        /// 回复默认按钮
        /// </summary>
        private UnityEngine.UI.Button normalStatusBtn;
        /// <summary>
        /// 最大化按钮
        /// </summary>
        private UnityEngine.UI.Button maxStatusBtn;
        /// <summary>
        /// 关闭按钮
        /// </summary>
        private UnityEngine.UI.Button closeStatusBtn;
        /// <summary>
        /// TitlePanel 父级 锚点最小值
        /// </summary>
        private Vector2 originAnchorMin;
        /// <summary>
        /// TitlePanel 父级 锚点最大值
        /// </summary>
        private Vector2 originAnchorMax;
        /// <summary>
        /// TitlePanel 父级 Offset最大值
        /// </summary>
        private Vector2 originalOffsetMax;
        /// <summary>
        /// TitlePanel 父级 Offset最小值
        /// </summary>
        private Vector2 originalOffsetMin;
        /// <summary>
        /// 初始位置
        /// </summary>
        private Vector2 originalPos;
        /// <summary>
        /// 当前位置
        /// </summary>
        private Vector2 currentPos;


        /// <summary>
        /// 文本字符串
        /// </summary>
        [SerializeField] private string titleString;

        public string TitleString
        {
            get { return titleString; }
            set { SetTitle(value); }
        }


        /// <summary>
        /// 拖拽面板
        /// </summary>
        private Vector2 originalLocalPointerPosition;
        private Vector3 originalPanelLocalPosition;

        [SerializeField]
        private bool enableDrag = false;
        /// <summary>
        /// 设置是否可拖拽
        /// </summary>
        public bool EnableDrag
        {
            get { return enableDrag; }
            set { SetEnableDrag(value); }
        }

        private RectTransform panelRectTransform;
        private RectTransform parentRectTransform;

        /// <summary>
        /// TitleIcon 图片 左上角 图标
        /// </summary>
        private GameObject titleIcon;




        /// <summary>
        /// 缩小窗口回调
        /// </summary>
        [SerializeField] private TitlePanelEvent _onNormalButtonClick = new TitlePanelEvent();

        public TitlePanelEvent OnNormalButtonClick
        {
            get { return _onNormalButtonClick; }
            set { _onNormalButtonClick = value; }
        }

        /// <summary>
        /// 最大化窗口
        /// </summary>
        [SerializeField] private TitlePanelEvent _onMaxButtonClick = new TitlePanelEvent();

        public TitlePanelEvent OnMaxButtonClick
        {
            get { return _onMaxButtonClick; }
            set { _onMaxButtonClick = value; }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        [SerializeField] private TitlePanelEvent _onCloseButtonClick = new TitlePanelEvent();

        public TitlePanelEvent OnCloseButtonClick
        {
            get { return _onCloseButtonClick; }
            set { _onCloseButtonClick = value; }
        }


        /// <summary>事件类 </summary>
        [Serializable]
        public class TitlePanelEvent : UnityEvent
        {
        }

        private void Start()
        {
            // The window this bar drags and resizes is the bar's direct parent, and that window
            // must itself sit under a RectTransform, because drag maths and clamping are done in
            // the grandparent's local space. Both are looked up in Start, once a created window
            // has been placed.
            panelRectTransform = transform.parent as RectTransform;
            if (panelRectTransform == null) throw new ArgumentNullException("panelRectTransform");

            //用Panel父级 是否存在 来判断是否父级是Canvas  Panel的父级不一定是Canvas
            parentRectTransform = panelRectTransform.parent as RectTransform;
            if (parentRectTransform == null) throw new ArgumentNullException("parentRectTransform");

            // The layout is captured once, here, so restoring always returns to the layout the
            // window had when this bar started, not to one set up later.
            SaveOriginalRectTransformInfo();

            //按钮初始化
            InitButton();
        }




        /// <summary>
        /// 保存原来的布局信息
        /// </summary>
        private void SaveOriginalRectTransformInfo()
        {
            originAnchorMax = panelRectTransform.anchorMax;
            originAnchorMin = panelRectTransform.anchorMin;
            originalOffsetMax = panelRectTransform.offsetMax;
            originalOffsetMin = panelRectTransform.offsetMin;
            originalPos = panelRectTransform.localPosition;
        }



        /// <summary>
        /// 按钮初始化
        /// </summary>
        private void InitButton()
        {
            // Each lookup throws if Right/TabContent/<name> is missing or has no Button, so the
            // prefab must keep the Max, Normal and Close buttons at that path.
            maxStatusBtn = FindChildButton("Max");
            normalStatusBtn = FindChildButton("Normal");
            closeStatusBtn = FindChildButton("Close");

            maxStatusBtn.onClick.AddListener(SetPanelMaximization);
            normalStatusBtn.onClick.AddListener(SetPanelNormalization);
            closeStatusBtn.onClick.AddListener(ClosePanel);
        }

        /// <summary>
        /// 获取TitlePanel子物体 找到对应名称的Button 
        /// </summary>
        /// <param name="name">   
        /// 需要获取的对应子物体的Button的名称  Close Max Normal
        /// </param>
        /// <returns>
        /// </returns> 
        private Button FindChildButton(string name)
        {
            // Find resolves the path relative to this title bar, not to the window.
            return transform.Find("Right/TabContent/" + name).GetComponent<UnityEngine.UI.Button>();
        }


        /// <summary>
        /// 最大化窗口
        /// </summary>
        public void SetPanelMaximization()
        {
            // Only anchors and offsets change; the saved originals are kept so
            // SetPanelNormalization can undo this.
            SetFullStetch(panelRectTransform);
            _onMaxButtonClick?.Invoke();
        }


        /// <summary>
        /// 最大化UI 
        /// </summary>
        /// <param name="rect">接受的RectTransform</param>
        private void SetFullStetch(RectTransform rect)
        {

            //保证UI四角始终贴着父物体四角
            rect.anchorMin = Vector2.zero;
            // Anchors at 0 and 1 pin the four corners to the parent's corners, so zero offsets
            // make the window exactly fill the parent.
            rect.anchorMax = Vector2.one;
            //因为UI宽高为0  锚点一致 所以左右上下位置便宜都是0
            rect.offsetMax = Vector2.zero;
            rect.offsetMin = Vector2.zero;
        }

        /// <summary>
        /// 恢复已最大化的页面回到最初的状态
        /// </summary>
        public void SetPanelNormalization()
        {
            // Listeners run before the layout is restored, so while they run the window still has
            // its maximised layout.
            _onNormalButtonClick?.Invoke();
            //恢复最大化之前的状态
            panelRectTransform.offsetMax = originalOffsetMax;
            panelRectTransform.offsetMin = originalOffsetMin;
            panelRectTransform.anchorMax = originAnchorMax;
            panelRectTransform.anchorMin = originAnchorMin;
            //回来的时候的 位置   多层Recttransform的影响  会导致 offset和Anchpos,Pivot出现错乱，直接在Offset，Anchpos中修改就好了
            panelRectTransform.localPosition = currentPos == Vector2.zero ? originalPos : currentPos;

        }


        /// <summary>
        /// 关闭面板
        /// </summary>
        public void ClosePanel()
        {
            // Destroy is deferred to the end of the frame, so close listeners invoked after it
            // still find the window alive this frame.
            Destroy(panelRectTransform.gameObject);
            _onCloseButtonClick?.Invoke();
        }


        /// <summary>
        /// 设置面板的标题
        /// </summary>
        /// <param name="str"> 字符串参数 </param>
        public void SetTitle(string str)
        {
            // The Text is looked up on every call, so the setter throws if
            // Left/TabContent/TitleText is missing, even when titleText was assigned in the
            // inspector.
            titleText = transform.Find("Left/TabContent/TitleText").GetComponent<UnityEngine.UI.Text>();
            titleText.text = str;
            titleString = str;
        }

        /// <summary>
        /// 设置是否需要图片
        /// </summary>
        /// <param name="show"> 传入是否显示 </param>
        private void SetEnabeIcon(bool show)
        {
            // GameObject.SetActive hides the icon without removing it, so SetIconSprite still
            // works while it is hidden.
            titleIcon = transform.Find("Left/TabContent/TitleIcon").gameObject;
            titleIcon.SetActive(show);
            _enableShowIcon = show;
        }

        /// <summary>
        /// 替换Icon的Sprite
        /// </summary>
        /// <param name="sprite">替换的图片资源</param>
        public void SetIconSprite(Sprite sprite)
        {
            titleIcon = transform.Find("Left/TabContent/TitleIcon").gameObject;

            // Transform.Find returns null for a missing path, so the .gameObject access above
            // throws first and this check is never reached with null.
            if (titleIcon == null) throw new ArgumentNullException("titleIcon is not exits");

            titleIcon.GetComponent<Image>().sprite = sprite;
        }


        /// <summary>
        /// 设置Panel是否可拖拽位置
        /// </summary>
        /// <param name="drag"></param>
        private void SetEnableDrag(bool drag)
        {
            enableDrag = drag;
        }


        #region 重写拖拽的位置接口
        public void OnPointerDown(PointerEventData data)
        {
            if (!enableDrag) return;

            if (panelRectTransform == null) throw new ArgumentNullException("panelRectTransform");


            if (parentRectTransform == null) throw new ArgumentNullException("parentRectTransform");

            // Drag start is recorded as the window position plus the pointer in grandparent space;
            // OnDrag moves by the pointer's difference from here, so the grab point stays under
            // the cursor.
            originalPanelLocalPosition = panelRectTransform.localPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, data.position, data.pressEventCamera, out originalLocalPointerPosition);
        }

        public void OnDrag(PointerEventData data)
        {
            if (!enableDrag) return;
            if (panelRectTransform == null || parentRectTransform == null) return;

            Vector2 localPointerPosition;
            // When the point cannot be mapped to the plane, the window is not moved this event,
            // but it is still clamped.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
                parentRectTransform, data.position, data.pressEventCamera, out localPointerPosition))
            {
                // Example: pressed at (100,50), now at (130,40), so the window moves by (30,-10)
                // from its start.
                Vector3 offsetToOriginal = localPointerPosition - originalLocalPointerPosition;
                panelRectTransform.localPosition = originalPanelLocalPosition + offsetToOriginal;
            }

            ClampToWindow();
        }

        #endregion

        /// <summary>
        /// 矫正 位置
        /// </summary>
        private void ClampToWindow()
        {
            Vector3 pos = panelRectTransform.localPosition;
            // Limits keep the window's rect inside the parent's rect; this assumes the parent's
            // pivot is at the origin of its local space. Example: parent x from -400 to 400 and
            // window x from -100 to 100 give a position range of -300 to 300.
            Vector3 minPosition = parentRectTransform.rect.min - panelRectTransform.rect.min;
            Vector3 maxPosition = parentRectTransform.rect.max - panelRectTransform.rect.max;

            pos.x = Mathf.Clamp(panelRectTransform.localPosition.x, minPosition.x, maxPosition.x);
            pos.y = Mathf.Clamp(panelRectTransform.localPosition.y, minPosition.y, maxPosition.y);
            // Remembered so restoring from maximised puts the window back where it was last
            // dragged.
            currentPos = pos;
            panelRectTransform.localPosition = pos;
        }
    }
}
