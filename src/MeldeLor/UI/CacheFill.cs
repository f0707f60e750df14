/*
 * Sets its RectTransform's right anchor to a ratio clamped to 0..1, keeping the vertical anchor,
 * so the width follows the ratio.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// 缓存条：Ratio（0..1）决定矩形右侧锚点，即缓存部分占填充区域的比例
    /// </summary>
    [DisallowMultipleComponent]
    public class CacheFill : MonoBehaviour
    {
        private float _ratio;

        public float Ratio
        {
            get { return _ratio; }
            set
            {
                // For example, 1.4 becomes 1 and -0.2 becomes 0.
                _ratio = Mathf.Clamp01(value);
                var rect = (RectTransform) transform;
                rect.anchorMax = new Vector2(_ratio, rect.anchorMax.y);
            }
        }
    }
}
