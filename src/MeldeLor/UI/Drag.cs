/*
 * Lets the user drag a UI panel by one of its children: the component sits on the child, moves the
 * child's parent, and measures in the grandparent's local space. OnPointerDown records where the
 * panel and the pointer start; each OnDrag sets the panel to its start position plus the pointer's
 * offset since then, and ClampToWindow then keeps it within the grandparent's rectangle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace MeldeLor.UI
{
    /// <summary>
    /// 物体拖动工具
    /// 挂载在需要拖动的对象的子级物体
    /// </summary>
    [DisallowMultipleComponent]
    public class Drag : MonoBehaviour, IPointerDownHandler, IDragHandler
    {
        private Vector2 originalLocalPointerPosition; // 原始的本地指针位置
        private Vector3 originalPanelLocalPosition; // 原始的本地界面位置
        private RectTransform panelRectTransform; // 界面的rect transfrom
        private RectTransform parentRectTransform; // 父节点的rect transform

        /// <summary>
        /// Unity生命周期函数
        /// </summary>
        void Awake()
        {
            // The as casts yield null when the grandparent is not a RectTransform, as when the
            // panel is the Canvas itself; OnPointerDown then throws with a message saying so.
            panelRectTransform = transform.parent as RectTransform;
            parentRectTransform = panelRectTransform.parent as RectTransform;
        }

        /// <summary>
        /// 鼠标进入按下
        /// </summary>
        /// <param name="data"></param>
        public void OnPointerDown(PointerEventData data)
        {
            // Start values are taken at press time, so each drag is measured from where it began
            // rather than added up frame by frame.
            originalPanelLocalPosition = panelRectTransform.localPosition;
            if (parentRectTransform == null)
                throw new System.ArgumentNullException("拖动脚本所在对象的父级不能是Canvas，请将脚本挂在子物件中");
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, data.position, data.pressEventCamera, out originalLocalPointerPosition);
        }


        /// <summary>
        /// 拖动时
        /// </summary>
        /// <param name="data"></param>
        public void OnDrag(PointerEventData data)
        {
            if (panelRectTransform == null || parentRectTransform == null)
                return;
            Vector2 localPointerPosition;
            // If the screen point cannot be mapped onto the parent's plane, the panel stays put
            // but is still clamped.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, data.position, data.pressEventCamera, out localPointerPosition))
            {
                // Example: pressed at local (10, 20) and now at (40, 5), the panel is placed (30,
                // -15) away from where it was at the press.
                Vector3 offsetToOriginal = (Vector3)localPointerPosition - (Vector3)originalLocalPointerPosition;
                panelRectTransform.localPosition = originalPanelLocalPosition + offsetToOriginal;
            }
            ClampToWindow();
        }

        /// <summary>
        /// 限定物体在指定范围
        /// </summary>
        void ClampToWindow()
        {
            Vector3 pos = panelRectTransform.localPosition;
            // Example: a 400 by 300 parent and a 100 by 50 panel, both with centred pivots, have
            // rect.min values (-200, -150) and (-50, -25), giving minPosition (-150, -125) and
            // maxPosition (150, 125).
            Vector3 minPosition = parentRectTransform.rect.min - panelRectTransform.rect.min;
            Vector3 maxPosition = parentRectTransform.rect.max - panelRectTransform.rect.max;
            // When the panel is larger on both axes, minPosition exceeds maxPosition, so each
            // axis's allowed range runs from maxPosition up to minPosition; a position inside it
            // on both axes is kept, and the checks below move any out-of-range axis onto the
            // nearer bound so the panel still covers the parent.
            if (panelRectTransform.sizeDelta.x > parentRectTransform.sizeDelta.x && panelRectTransform.sizeDelta.y > parentRectTransform.sizeDelta.y)
            {
                // 左下
                if (panelRectTransform.localPosition.x >= minPosition.x && panelRectTransform.localPosition.y >= minPosition.y) pos = minPosition;
                // 左上
                if (panelRectTransform.localPosition.x >= minPosition.x && panelRectTransform.localPosition.y <= maxPosition.y) pos = new Vector3(minPosition.x, maxPosition.y);

                // 右上
                if (panelRectTransform.localPosition.x <= maxPosition.x && panelRectTransform.localPosition.y <= maxPosition.y) pos = maxPosition;
                // 右下
                if (panelRectTransform.localPosition.x <= maxPosition.x && panelRectTransform.localPosition.y >= minPosition.y) pos = new Vector3(maxPosition.x, minPosition.y);

                if (panelRectTransform.localPosition.y <= maxPosition.y && panelRectTransform.localPosition.x > maxPosition.x && panelRectTransform.localPosition.x < minPosition.x) pos = new Vector3(panelRectTransform.localPosition.x, maxPosition.y);
                if (panelRectTransform.localPosition.y >= minPosition.y && panelRectTransform.localPosition.x > maxPosition.x && panelRectTransform.localPosition.x < minPosition.x) pos = new Vector3(panelRectTransform.localPosition.x, minPosition.y);

                if (panelRectTransform.localPosition.x <= maxPosition.x && panelRectTransform.localPosition.y > maxPosition.y && panelRectTransform.localPosition.y < minPosition.y) pos = new Vector3(maxPosition.x, panelRectTransform.localPosition.y);
                if (panelRectTransform.localPosition.x >= minPosition.x && panelRectTransform.localPosition.y > maxPosition.y && panelRectTransform.localPosition.y < minPosition.y) pos = new Vector3(minPosition.x, panelRectTransform.localPosition.y);
            }
            else
            {
                pos.x = Mathf.Clamp(panelRectTransform.localPosition.x, minPosition.x, maxPosition.x);
                pos.y = Mathf.Clamp(panelRectTransform.localPosition.y, minPosition.y, maxPosition.y);
                // Building pos from its x and y sets z to 0.
                pos = new Vector3(pos.x, pos.y);
            }
            panelRectTransform.localPosition = pos;
        }
    }
}
