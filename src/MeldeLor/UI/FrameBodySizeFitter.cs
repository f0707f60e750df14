/*
 * Stretches one child RectTransform to fill this object, inset on each side by the FrameBorder's
 * BorderSize scaled by (1 - factor). Property setters, OnEnable and OnValidate all funnel into
 * DrivenContent. DrivenContent clears the tracker and, when driving is allowed, marks the content
 * for a layout rebuild, or defers that mark by one frame if a rebuild is already running. The
 * layout pass then calls SetLayoutHorizontal, which registers the content as driven and writes its
 * scale, anchors and offsets. OnDisable clears the tracker, which releases the content.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Being an ILayoutGroup puts this component in Unity's layout rebuild, which calls
    /// SetLayoutHorizontal and SetLayoutVertical on it.
    /// </summary>
    public class FrameBodySizeFitter : UIBehaviour, ILayoutGroup
    {
        #region Serialization Fields

        /// <summary>
        /// 控制该布局
        /// </summary>
        [SerializeField] private bool _drivenContentLayout = true;


        /// <summary>
        /// 目标内容
        /// </summary>
        [SerializeField] private RectTransform _targetContent;

        /// <summary>
        /// 21宫格
        /// </summary>
        [SerializeField] private FrameBorder _border;
        

        /// <summary>
        /// 边框左侧尺寸系数
        /// </summary>
        [Range(0, 1)] [SerializeField] private float _borderSizeLeftFactor = 0f;

        /// <summary>
        /// 边框下侧尺寸系数
        /// </summary>
        [Range(0, 1)] [SerializeField] private float _borderSizeBotFactor = 0f;

        /// <summary>
        /// 边框右侧尺寸系数
        /// </summary>
        [Range(0, 1)] [SerializeField] private float _borderSizeRightFactor = 0f;
       

        /// <summary>
        /// 边框上侧尺寸系数
        /// </summary>
        [Range(0, 1)] [SerializeField] private float _borderSizeTopFactor = 0f;
        #endregion

        #region Public Properties

        /// <summary>
        /// 是否控制目标内容
        /// </summary>
        public bool DrivenContentLayout
        {
            get => _drivenContentLayout;
            // Setting the same value does nothing, while a changed value re-runs DrivenContent;
            // switching this off clears the tracker and leaves the content where it was.
            set => SetProperty(ref _drivenContentLayout, value);
        }

        /// <summary>
        /// 目标内容 布局
        /// </summary>
        public RectTransform TargetContent
        {
            get => _targetContent;
            set => SetProperty(ref _targetContent, value);
        }

        /// <summary>
        /// 目标内容容器边框
        /// </summary>
        public FrameBorder Border
        {
            get => _border;
            set => SetProperty(ref _border, value);
        }

       



        /// <summary>
        /// 目标内容容器边框 左侧尺寸系数
        /// </summary>
        public float BorderSizeLeftFactor
        {
            get => _borderSizeLeftFactor;
            set
            {
                //限制 保证数值不超过边框
                value = Mathf.Clamp01(value);
                // Only a value in 0..1 is stored, so (1 - factor) never goes negative or above 1:
                // setting 1.5 stores 1, which removes the left inset completely.
                SetProperty(ref _borderSizeLeftFactor, value);
            }
        }

        /// <summary>
        /// 目标内容容器边框 下侧尺寸系数
        /// </summary>
        public float BorderSizeBotFactor
        {
            get => _borderSizeBotFactor;
            set
            {
                // Same clamp as the left side: -0.2 stores 0, which keeps the full bottom border.
                value = Mathf.Clamp01(value);
                SetProperty(ref _borderSizeBotFactor, value);
            }
        }

        /// <summary>
        /// 目标内容容器边框  右侧尺寸系数
        /// </summary>
        public float BorderSizeRightFactor
        {
            get => _borderSizeRightFactor;
            set
            {
                value = Mathf.Clamp01(value);
                SetProperty(ref _borderSizeRightFactor, value);
            }
        }

        /// <summary>
        /// 目标内容容器边框  上侧尺寸系数
        /// </summary>
        public float BorderSizeTopFactor
        {
            get => _borderSizeTopFactor;
            set
            {
                value = Mathf.Clamp01(value);
                SetProperty(ref _borderSizeTopFactor, value);
            }
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// 受驱动的布局
        /// </summary>
        protected DrivenRectTransformTracker Tracker;
        #endregion

        #region Monobehaviour

        protected override void OnEnable()
        {
            base.OnEnable();
            // Enabling the component applies the inset at once, without waiting for a property
            // change.
            DrivenContent();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // With the tracker cleared, the content's RectTransform is editable again and keeps
            // the last layout applied to it.
            Tracker.Clear();
        }
        #endregion


        #region Protected

        /// <summary>
        /// 设置值 若有变化则重新驱动布局
        /// </summary>
        /// <param name="currentValue"></param>
        /// <param name="newValue"></param>
        /// <typeparam name="T"></typeparam>
        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            // Two nulls count as equal; otherwise Equals decides. Only a real change is stored and
            // triggers a rebuild, so repeating the same assignment costs nothing.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue))) return;

            currentValue = newValue;
            DrivenContent();
        }

        /// <summary>
        /// 驱动目标内容 标记重建布局
        /// </summary>
        protected void DrivenContent()
        {
            // The tracker is cleared before the checks, so a content that can no longer be driven
            // is released instead of staying locked.
            Tracker.Clear();

            if (!CanDriven()) return;

            // The canvas update registry refuses layout marks made during its own layout pass, so
            // in that case the mark moves to the next frame.
            if (!CanvasUpdateRegistry.IsRebuildingLayout())
            {
                LayoutRebuilder.MarkLayoutForRebuild(_targetContent);
            }
            else
            {
                // StartCoroutine needs an active component, which CanDriven has already confirmed
                // through IsActive.
                StartCoroutine(DelayedSetDirty(_targetContent));
            }
        }

        /// <summary>
        /// 检测是否有条件受驱动
        /// </summary>
        /// <returns></returns>
        private bool CanDriven()
        {
            //是否控制 内容
            if (!DrivenContentLayout) return false;
            // The content must be a direct child, because the anchors 0..1 and the offsets written
            // later are relative to this rect only when it is the parent.
            if (_targetContent == null || _border == null) return false;
            if (_targetContent.parent != transform) return false;
            if (!IsActive()) return false;
            return true;
        }
        #endregion

        /// <summary>
        /// 延迟 mark 用于协程调用
        /// </summary>
        /// <param name="rectTransform"></param>
        /// <returns></returns>
        private static IEnumerator DelayedSetDirty(RectTransform rectTransform)
        {
            // Waiting one frame lets the running layout pass finish before the next mark is made.
            yield return null;
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }


        #region Layout

        /// <summary>
        /// 水平布局
        /// </summary>
        public void SetLayoutHorizontal()
        {
            // The conditions are checked again here, because the layout pass can run after the
            // content was reparented or cleared.
            if (!CanDriven()) return;

            Tracker.Clear();
            // Marking all properties as driven makes this component the owner of the content's
            // RectTransform, and the editor greys those fields out.
            Tracker.Add(this, TargetContent, DrivenTransformProperties.All);//添加受驱动去控制

            // 尺寸边框设置
            TargetContent.localScale = Vector3.one; //目标内容 缩放重置
            TargetContent.anchorMin = Vector2.zero; //目标内容 锚点 左下角
            TargetContent.anchorMax = Vector2.one; // 锚点 右上角
            // For example, BorderSize (10, 20, 10, 20) with left factor 0.5 and the other factors
            // 0 gives an inset of (5, 20, 10, 20). That sets offsetMin to (5, 20) and offsetMax to
            // (-10, -20), so the content is 15 narrower and 40 shorter than this rect.
            Vector4 borderSize = GetBorderSize();  //边框尺寸
            TargetContent.offsetMin = new Vector2(borderSize.x, borderSize.y); //目标内容 offset最小值 重载 Vector 和vector2用法 
            TargetContent.offsetMax = -new Vector2(borderSize.z, borderSize.w); //目标内容 offset最大值 重载 Vector 和vector2用法 
        }
        /// <summary>
        /// 获取边框尺寸
        /// </summary>
        /// <returns></returns>
        private Vector4 GetBorderSize()
        {

            // 获取 带边框尺寸 的左下右上
            Vector4 borderSize = _border.BorderSize;
            //利用边框尺寸系数 计算出实际的边框大小
            return new Vector4(
                borderSize.x * (1 - BorderSizeLeftFactor),
                borderSize.y * (1 - BorderSizeBotFactor),
                borderSize.z * (1 - BorderSizeRightFactor),
                borderSize.w * (1 - BorderSizeTopFactor)
                );
        }

        /// <summary>
        /// Left empty because the horizontal pass already set the anchors and both offsets, which
        /// covers the vertical axis too.
        /// </summary>
        public void SetLayoutVertical()
        {
            
        }
        #endregion


        /// <summary>
        /// 序列化属性后 进行验证
        /// </summary>
        protected void OnValidate()
        {
            UnityEditorUtils.InvokeEditorOnValidate(this);
            // Inspector edits write the serialized fields directly and skip SetProperty, so the
            // layout is re-driven here.
            DrivenContent();
        }

        
    }
}
