/*
 * Builds the tab content area with ContainerCreator, names it "Context", and stretches it to fill
 * its parent with zero offsets.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// 标签页控件上下文创建器
    /// </summary>
    public class TabControlContainerCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var creator = new ContainerCreator();
            var container = creator.Create();
            container.name = "Context";
            var rectTransform = container.GetComponent<RectTransform>();
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.offsetMax = Vector2.zero;
            rectTransform.offsetMin = Vector2.zero;
            rectTransform.anchoredPosition3D = Vector3.zero;
            return container.gameObject;
        }
    }
}
