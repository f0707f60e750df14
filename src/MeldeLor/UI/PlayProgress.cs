/*
 * A playback progress bar over a child Slider and a child CacheFill. Value, MinValue and MaxValue
 * clamp and forward to the slider, and CacheValue is clamped and drawn as the CacheFill ratio.
 * OnRapidCacheRequired fires whenever the slider changes to a value above the cache value. Pointer
 * enter and exit come from the required PointerEventListener and show or hide the handle. They
 * also start or stop a coroutine that maps the mouse to a slider value each frame and raises
 * OnMouseHoverValueChanged. Awake must run before hovering, since it registers the handlers and
 * caches the RectTransform the coroutine reads.
 */
using System.Collections;
using MeldeLor.UI.Extension;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI {
    /// <summary>
    ///     播放进度条
    /// </summary>
    [DisallowMultipleComponent,
     RequireComponent(typeof (PointerEventListener))]
    public class PlayProgress : MonoBehaviour {
        #region 公共属性

        /// <summary>
        ///     缓存进度值
        /// </summary>
        public float CacheValue {
            get { return _cacheValue; }
            set {
                // Example: range 0–100, setting 150 stores 100; InverseLerp clamps as well, so the
                // CacheFill ratio is 1.
                _cacheValue = Mathf.Clamp(value, Slider.minValue, Slider.maxValue);
                CacheFill.Ratio = Mathf.InverseLerp(MinValue, MaxValue, value);
            }
        }

        /// <summary>
        ///     进度最小值
        /// </summary>
        public float MinValue {
            get { return Slider.minValue; }
            // The min is kept within 0 and the current max, so a negative min becomes 0.
            set { Slider.minValue = Mathf.Clamp(value, 0f, Slider.maxValue); }
        }

        /// <summary>
        ///     进度最大值
        /// </summary>
        public float MaxValue {
            get { return Slider.maxValue; }
            // The max never drops below the current min.
            set { Slider.maxValue = Mathf.Max(value, Slider.minValue); }
        }

        /// <summary>
        ///     进度值
        /// </summary>
        public float Value {
            get { return Slider.value; }
            set { Slider.value = Mathf.Clamp(value, Slider.minValue, Slider.maxValue); }
        }

        /// <summary>
        ///     进度超过缓存值时需要快速缓存的事件
        /// </summary>
        public CacheEvent OnRapidCacheRequired {
            get { return _onRapidCacheRequired; }
            set { _onRapidCacheRequired = value; }
        }

        /// <summary>
        ///     鼠标悬浮时值改变事件
        /// </summary>
        public Slider.SliderEvent OnMouseHoverValueChanged {
            get { return _onMouseHoverValueChanged; }
            set { _onMouseHoverValueChanged = value; }
        }

        /// <summary>
        ///     进度条组件
        /// </summary>
        public Slider Slider {
            // Looks the Slider up in this object or its children once and reuses it afterwards.
            get { return _slider ?? (_slider = GetComponentInChildren<Slider>()); }
        }

        /// <summary>
        ///     缓存条组件
        /// </summary>
        public CacheFill CacheFill {
            get { return _cacheFill ?? (_cacheFill = GetComponentInChildren<CacheFill>()); }
        }

        #endregion 公共属性

        #region 私有字段

        [SerializeField] private float _cacheValue = 0f;
        [SerializeField] private CacheEvent _onRapidCacheRequired = new CacheEvent();
        [SerializeField] private Slider.SliderEvent _onMouseHoverValueChanged = new Slider.SliderEvent();

        private CacheFill _cacheFill;
        private Slider _slider;
        private RectTransform _rectTransform;
        private bool _isHover = false;
        private IEnumerator _caculateValue;

        #endregion 私有字段

        #region Unity消息

        private void Awake() {
            Slider.onValueChanged.AddListener(value => {
                // Every change to a value above the cache fires the event, so dragging ahead of
                // the cache fires it once per change.
                if (value > _cacheValue) {
                    OnRapidCacheRequired?.Invoke();
                }
            });

            RegisterPointEvent();
        }

        /// <summary>
        ///     注册鼠标事件
        /// </summary>
        private void RegisterPointEvent() {
            _rectTransform = GetComponent<RectTransform>();
            var pointerEventListener = GetComponent<PointerEventListener>();
            pointerEventListener.PointerEnterEvent.AddListener(eventData => {
                OnPointerEnter();
                // The loop of an earlier hover is stopped by its own enumerator, so a quick exit
                // and re-entry leaves only one loop running.
                if (_caculateValue != null)
                    StopCoroutine(_caculateValue);
                StartCoroutine(_caculateValue = CaculateValue());
            });

            pointerEventListener.PointerExitEvent.AddListener(eventData => {
                OnPointerExit();
                // OnPointerExit has already cleared _isHover, so the loop would end at its next
                // check; stopping it here ends it at once.
                StopCoroutine(_caculateValue);
            });
        }


        /// <summary>
        ///     计算鼠标指向进度值
        /// </summary>
        /// <returns></returns>
        private IEnumerator CaculateValue() {
            // Starts at 0 for each hover. With range 0–100, a first reading of 0.5 raises nothing,
            // while 30 raises the event at once.
            float previousValue = 0f;
            while (_isHover) {
                // Waits a frame before reading the mouse, so the loop yields every frame; the exit
                // stops it.
                yield return new WaitForEndOfFrame();
                Vector2 localMousePosition;
                // A null camera is the form used for a Screen Space - Overlay canvas.
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform, Input.mousePosition, null,
                        out localMousePosition)) {
                    //获取鼠标滑动的方向轴线上&矩形变换区间的 起始坐标值
                    // Both the bounds and the mouse point are in this rect's own space; the
                    // directions come in pairs per axis (x, then y), the second of each reversed.
                    int axis = (int) Slider.direction / 2;
                    float startPosition = _rectTransform.rect.min[axis];
                    float endPosition = _rectTransform.rect.max[axis];
                    //当前滑动条的区间范围宽度
                    float totalRange = Slider.maxValue - Slider.minValue;
                    //当前区间与播放条区间的比值
                    float ratio = totalRange / _rectTransform.rect.size[axis];
                    //实际鼠标位置按比例映射到当前区间的鼠标位置
                    float value = (int) Slider.direction % 2 == 0
                        ? ratio * (localMousePosition[axis] - startPosition) + Slider.minValue
                        : ratio * (endPosition - localMousePosition[axis]) + Slider.minValue;
                    //当前鼠标滑动位置区间范围限制在之前创建的滑动条区间范围内
                    value = Mathf.Clamp(value, Slider.minValue, Slider.maxValue);
                    //偏移超过1%时，触发鼠标指向位置改变事件
                    if (Mathf.Abs(value - previousValue) >= totalRange * 0.01f) {
                        // The reference moves only when the event fires, so slow drift accumulates
                        // until it reaches 1% of the range.
                        previousValue = value;
                        OnMouseHoverValueChanged?.Invoke(value);
                    }
                }
            }
        }

        #endregion Unity消息

        #region 私有方法

        private void OnPointerEnter() {
            UpdateHandleStaus(true);
            _isHover = true;
        }

        private void OnPointerExit() {
            UpdateHandleStaus(false);
            _isHover = false;
        }

        private void UpdateHandleStaus(bool isActive) {
            // The handle is visible only when the slider is interactable and the pointer is over
            // the bar.
            Slider.handleRect.gameObject.SetActive(Slider.IsInteractable() & isActive);
        }

        #endregion 私有方法
    }

    /// <summary>
    ///     需要快速缓存的事件
    /// </summary>
    [System.Serializable]
    public class CacheEvent : UnityEvent {
    }
}
