/*
 * A progress bar component over a Slider on the same GameObject, which Awake assigns. Value,
 * MinValue and MaxValue clamp like the slider and then raise OnProgressValueChanged with the
 * resulting value. Setting StyleMode lays out the matching style object and raises
 * OnStyleValueChanged. Direction rotates the bar 90 degrees for vertical and counter-rotates the
 * Text child. Listeners such as DefaultProgressDisplay react to the two events. Each setter
 * touches Slider, so it needs Awake to have run or Slider to be assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MeldeLor.UI {
    /// <summary>
    ///     样式切换事件
    /// </summary>
    public class StyleChangeEvent : UnityEvent<StyleMode> {
    }

    /// <summary>
    ///     进度条控件
    /// </summary>
    [DisallowMultipleComponent]
    public class ProgressBar : MonoBehaviour {
        /// <summary>
        /// Values set in the inspector or by deserialization are stored without running the
        /// setters, so no layout, rotation or event happens until the properties are set in code.
        /// </summary>
        [SerializeField] private StyleMode _styleMode = StyleMode.Liner;
        [SerializeField] private Direction _direction;
        [SerializeField] private Slider.SliderEvent _onProgressValueChanged = new Slider.SliderEvent();
        [HideInInspector] public Slider Slider;
        [SerializeField] private StyleChangeEvent _onStyleValueChanged = new StyleChangeEvent();

        /// <summary>
        /// Both styles are built on the first StyleMode assignment and reused afterwards.
        /// </summary>
        private readonly Dictionary<StyleMode, IProgressBarStyle> _stylesDictionary =
            new Dictionary<StyleMode, IProgressBarStyle>();

        #region 公共属性

        /// <summary>
        ///     当前样式模式
        /// </summary>
        public StyleMode StyleMode {
            get { return _styleMode; }
            set {
                _styleMode = value;
                if (_stylesDictionary.Count == 0) {
                    _stylesDictionary.Add(StyleMode.Liner, new LinearStyle(gameObject));
                    _stylesDictionary.Add(StyleMode.Ring, new RingStyle(gameObject));
                }

                // Any StyleMode other than Liner and Ring has no entry here and throws
                // KeyNotFoundException.
                _stylesDictionary[value].Show();
                OnStyleValueChanged?.Invoke(value);

                //刷新Silder控件反映UI
                Slider.enabled = !Slider.enabled;
                // The second toggle restores the original enabled state; the slider's disable and
                // enable runs in between.
                Slider.enabled = !Slider.enabled;
            }
        }

        /// <summary>
        ///     滚动条的方向
        /// </summary>
        public Direction Direction {
            get { return _direction; }
            set {
                // The Text child is required; without it the rotation lines throw.
                var text = transform.Find("Text");
                _direction = value;
                switch (value) {
                    case Direction.Horizontal:
                        // Only z is replaced; x and y are taken from the current eulerAngles.
                        transform.localRotation = Quaternion.Euler(new Vector3(
                            transform.eulerAngles.x,
                            transform.eulerAngles.y,
                            0));
                        text.localRotation = Quaternion.Euler(new Vector3(
                            text.eulerAngles.x,
                            text.eulerAngles.y,
                            0
                            ));
                        break;
                    case Direction.Vertical:
                        transform.localRotation = Quaternion.Euler(new Vector3(
                            transform.eulerAngles.x,
                            transform.eulerAngles.y,
                            90));

                        // The -90 on the Text cancels the bar's 90, so the label stays level.
                        // Direction values other than these two are stored without any rotation.
                        text.localRotation = Quaternion.Euler(new Vector3(
                            text.eulerAngles.x,
                            text.eulerAngles.y,
                            -90));
                        break;
                }
            }
        }

        /// <summary>
        ///     进度最小值
        /// </summary>
        public float MinValue {
            get { return Slider.minValue; }
            set {
                // The Slider clamps its own value to the new range, so the event reports the
                // adjusted value: value 10 and a new min of 20 send 20.
                Slider.minValue = Mathf.Clamp(value, 0f, Slider.maxValue);
                OnProgressValueChanged?.Invoke(Value);
            }
        }

        /// <summary>
        ///     进度最大值
        /// </summary>
        public float MaxValue {
            get { return Slider.maxValue; }
            set {
                Slider.maxValue = Mathf.Max(value, Slider.minValue);
                OnProgressValueChanged?.Invoke(Value);
            }
        }

        /// <summary>
        ///     进度值
        /// </summary>
        public float Value {
            get { return Slider.value; }
            set {
                Slider.value = Mathf.Clamp(value, Slider.minValue, Slider.maxValue);
                OnProgressValueChanged?.Invoke(Value);
            }
        }

        /// <summary>
        ///     进度条改变事件
        /// </summary>
        public Slider.SliderEvent OnProgressValueChanged {
            get { return _onProgressValueChanged; }
            set { _onProgressValueChanged = value; }
        }

        /// <summary>
        ///     样式改变事件
        /// </summary>
        public StyleChangeEvent OnStyleValueChanged {
            get { return _onStyleValueChanged; }
            set { _onStyleValueChanged = value; }
        }

        #endregion 公共属性

        #region Unity消息

        private void Awake() {
            // Replaces any Slider assigned before Awake with the one on this GameObject.
            Slider = GetComponent<Slider>();
        }

        #endregion Unity消息
    }
}
