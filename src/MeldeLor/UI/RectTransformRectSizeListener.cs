using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace MeldeLor.UI
{
    /// <summary>
    /// Raises OnSizeChange(width, height) each time the rect of its own RectTransform changes size.
    /// </summary>
    public class RectTransformRectSizeListener : UIBehaviour
    {
        public Action<float, float> OnSizeChange;

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            Rect rect = ((RectTransform)transform).rect;
            OnSizeChange?.Invoke(rect.width, rect.height);
        }
    }
}
