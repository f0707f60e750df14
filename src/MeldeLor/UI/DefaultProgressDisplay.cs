/*
 * Shows a ProgressBar's value as a percentage text, and switches the fill image to a filled image
 * when the bar turns to ring style. Awake caches the components and writes the first text.
 * OnEnable and OnDisable add and remove the handlers on the bar's two events, so nothing reacts
 * while the component is disabled. Every displayed number is the value's position between the
 * slider's min and max.
 */
using UnityEngine.UI;

namespace MeldeLor.UI
{
    using UnityEngine;

    /// <summary>
    /// 默认的进度条显示器
    /// </summary>
    [RequireComponent(typeof(ProgressBar))]
    public class DefaultProgressDisplay : MonoBehaviour
    {
        private ProgressBar _progressBar;
        private Slider _slider;
        public Text TextControl;

        #region Unity消息

        private void Awake()
        {
            // An assigned Text is kept; otherwise the first Text on this object or its children is
            // used, and a missing one only disables the text output.
            TextControl = TextControl ?? transform.GetComponentInChildren<Text>();
            _progressBar = GetComponent<ProgressBar>();
            // The Slider must sit on this same GameObject, because Awake reads its value straight
            // away.
            _slider = GetComponent<Slider>();
            UpdateText(_slider.value);
        }

        private void OnEnable()
        {
            _progressBar.OnStyleValueChanged.AddListener(OnStyleValueChanged);
            _progressBar.OnProgressValueChanged.AddListener(OnProgressValueChanged);
        }

        private void OnDisable()
        {
            _progressBar.OnStyleValueChanged.RemoveListener(OnStyleValueChanged);
            _progressBar.OnProgressValueChanged.RemoveListener(OnProgressValueChanged);
        }

        #endregion Unity消息

        #region 私有方法

        private void OnStyleValueChanged(StyleMode style)
        {
            if (style == StyleMode.Ring)
            {
                var fillValue = GetRatio(_slider.value);
                var fillRectImage = _slider.fillRect.GetComponent<Image>();
                fillRectImage.type = Image.Type.Filled;
                fillRectImage.fillAmount = fillValue;
            }
            UpdateText(_slider.value);
        }

        private void OnProgressValueChanged(float value)
        {
            UpdateText(value);
        }

        private void UpdateText(float value)
        {
            var ratio = GetRatio(value);
            if (TextControl != null)
                TextControl.text = (ratio * 100f).ToString("f2") + "%";
        }

        private float GetRatio(float value)
        {
            // InverseLerp clamps to 0–1, so values outside the range show 0.00% or 100.00%.
            return Mathf.InverseLerp(_slider.minValue, _slider.maxValue, value);
        }

        #endregion 私有方法
    }
}
