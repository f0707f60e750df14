/*
 * Must be initialized before Update, OnDestroy or any slider-backed property runs, because
 * Initialize is where the Slider is fetched and where the starting settings are recorded. After
 * that, a value change reaches Notify through the Slider's event, while changes to range, whole
 * numbers, direction and interactability are found by polling in Update. Notify hands each change
 * first to the loaded style and then to each add-on, in the order they were added. Node-only work,
 * such as node icons and text template changes, goes through WithNodeStyle and is dropped while
 * the Normal style is loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// The slider control, beside a uGUI Slider. It loads its style (Normal, CircleNode or
    /// RectangleNode) and the add-ons turned on with SetConfigure, and hands them every change of
    /// the slider's value, range, whole-numbers setting and direction, and its transition state.
    /// </summary>
    [RequireComponent(typeof(Slider))]
    [DisallowMultipleComponent]
    public class SliderExtension : UiTranstionBehaviour
    {
        /// <summary>
        /// The style that Initialize loads; LoadStyle overwrites it, so it always holds the last
        /// style asked for.
        /// </summary>
        [SerializeField]
        private SliderStyle _style = SliderStyle.Normal;

        /// <summary>
        /// Applied by Initialize through the ShowEnum setter once the style is loaded.
        /// </summary>
        [SerializeField]
        private ShowEnum _showEnum = ShowEnum.Hide;

        /// <summary>
        /// Given a default instance so that Initialize can subscribe to it through the NodeIcon
        /// setter.
        /// </summary>
        [SerializeField]
        private SliderNodeIcon _nodeIcon = new SliderNodeIcon();

        private Slider _slider;
        private ISliderStyle _sliderStyle;
        /// <summary>
        /// Holds at most one add-on per type, because SetConfigure looks for an existing one before
        /// adding.
        /// </summary>
        private readonly List<ISliderConfigure> _configures = new List<ISliderConfigure>();

        // A uGUI Slider raises an event for value changes only, so Update compares the other
        // settings with the values last handed on.
        private float _minValue;
        private float _maxValue;
        private bool _wholeNumbers;
        private Slider.Direction _direction;
        /// <summary>
        /// Starts true, so a slider that is not interactable at start re-evaluates its transition
        /// state on the first Update.
        /// </summary>
        private bool _interactable = true;

        /// <summary>
        /// Writes go through the Slider, which clamps to its range and raises onValueChanged, so
        /// the style and add-ons hear of it through Notify.
        /// </summary>
        public float Value
        {
            get { return _slider.value; }
            set { _slider.value = value; }
        }

        public float MinValue
        {
            get { return _slider.minValue; }
        }

        public float MaxValue
        {
            get { return _slider.maxValue; }
        }

        /// <summary>
        /// Collapses the four Slider directions into two: for example, BottomToTop and TopToBottom
        /// both give Vertical.
        /// </summary>
        public SliderDirection Direction
        {
            get
            {
                return _slider.direction == Slider.Direction.LeftToRight || _slider.direction == Slider.Direction.RightToLeft
                    ? SliderDirection.Horizontal
                    : SliderDirection.Vertical;
            }
        }

        public new bool Interactable
        {
            get { return base.Interactable; }
        }

        /// <summary>
        /// Read from the loaded style object rather than from the stored field.
        /// </summary>
        public SliderStyle Style
        {
            get { return SliderStyleHelper.GetStyleEnum(_sliderStyle); }
            set { LoadStyle(value); }
        }

        /// <summary>
        /// The loaded style, for its own settings (a NodeSliderStyle's node colours and segments).
        /// </summary>
        public ISliderStyle CurrentStyle
        {
            get { return _sliderStyle; }
        }

        /// <summary>
        /// ShowExtremum turns WithExtremum on; ShowAll also shows the node labels of a node style.
        /// </summary>
        public ShowEnum ShowEnum
        {
            get { return _showEnum; }
            set
            {
                _showEnum = value;
                // Setting the same value again changes nothing here, since SetConfigure only acts
                // when the add-on's presence differs from isOn.
                SetConfigure<WithExtremum>(value != ShowEnum.Hide);
                NodeSliderStyle nodeStyle = _sliderStyle as NodeSliderStyle;
                if (nodeStyle != null)
                    nodeStyle.ShowLabel(value == ShowEnum.ShowAll);
            }
        }

        public SliderTextTemplate TemplateText { get; private set; }

        /// <summary>
        /// A node style takes up each sprite change of the icon set at once.
        /// </summary>
        public SliderNodeIcon NodeIcon
        {
            get { return _nodeIcon; }
            set
            {
                if (_nodeIcon != null)
                    _nodeIcon.OnSpriteChanged.RemoveListener(OnNodeSpriteChanged);
                _nodeIcon = value;
                if (_nodeIcon != null)
                    _nodeIcon.OnSpriteChanged.AddListener(OnNodeSpriteChanged);
                // Forces a refresh even when a whole new icon set replaces the old one; the
                // arguments are ignored.
                OnNodeSpriteChanged(null, null);
            }
        }

        public ImageSpriteSwap Background
        {
            get
            {
                // Looked up on every read; gives null when the child is missing or has no
                // ImageSpriteSwap.
                Transform background = transform.Find("Background");
                return background ? background.GetComponent<ImageSpriteSwap>() : null;
            }
        }

        /// <summary>
        /// Turning an add-on on initialises it on its child of the slider and shows it; turning it
        /// off hides and releases it.
        /// </summary>
        public void SetConfigure<T>(bool isOn) where T : ISliderConfigure, new()
        {
            // Matches by "is T", so an add-on of a type derived from T also counts as present.
            ISliderConfigure configure = _configures.Find(item => item is T);
            if (configure != null && !isOn)
            {
                // Hidden before it is released, then dropped from the list so Notify stops
                // reaching it.
                configure.IsOn = false;
                configure.Release();
                _configures.Remove(configure);
            }
            else if (configure == null && isOn)
            {
                configure = new T();
                // Initialized against this slider before it is shown and before it starts
                // receiving events.
                configure.Initialize(this);
                configure.IsOn = true;
                _configures.Add(configure);
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            _slider = GetComponent<Slider>();
            // Snapshot of the starting settings, so Update reports only later changes.
            _minValue = _slider.minValue;
            _maxValue = _slider.maxValue;
            _wholeNumbers = _slider.wholeNumbers;
            _direction = _slider.direction;
            _slider.onValueChanged.AddListener(OnSliderValueChanged);
            OnTranstionStausChanged += OnStausChanged;

            Transform template = transform.Find("Node/Template");
            // Without a "Node/Template" child the template wraps null.
            TemplateText = new SliderTextTemplate(template ? template.GetComponentInChildren<Text>(true) : null);
            TemplateText.OnTextOffsetChanged += offset => WithNodeStyle(style => style.UpdateTextOffset(offset));
            TemplateText.OnFontChanged += font => WithNodeStyle(style => style.UpdateTextFont(font));
            TemplateText.OnFontStyleChanged += fontStyle => WithNodeStyle(style => style.UpdateTextFontStyle(fontStyle));
            TemplateText.OnFontSizeChanged += fontSize => WithNodeStyle(style => style.UpdateTextFontSize(fontSize));
            TemplateText.OnTextColorChanged += color => WithNodeStyle(style => style.UpdateTextColor(color));

            // Reassigning the serialized icon subscribes to it; the setter removes the listener
            // first, so it is never added twice. No style is loaded yet, so the refresh it
            // triggers does nothing.
            NodeIcon = _nodeIcon;
            LoadStyle(_style);
            // Runs after LoadStyle so that a node style already exists to show or hide its labels.
            ShowEnum = _showEnum;
        }

        private void Update()
        {
            // Each comparison stores the Slider's current setting and passes it on only when it
            // differs from the last one seen.
            PropertyComparer.SetProperty(ref _minValue, _slider.minValue, min => Notify(sliderEvent => sliderEvent.OnMinChanged(min)));
            PropertyComparer.SetProperty(ref _maxValue, _slider.maxValue, max => Notify(sliderEvent => sliderEvent.OnMaxChanged(max)));
            PropertyComparer.SetProperty(ref _wholeNumbers, _slider.wholeNumbers,
                isWholeNumbers => Notify(sliderEvent => sliderEvent.OnWholeNumbersChanged(isWholeNumbers)));
            PropertyComparer.SetProperty(ref _direction, _slider.direction,
                direction => Notify(sliderEvent => sliderEvent.OnDirectionChanged(direction)));
            // A change in interactability re-runs the transition, which reaches OnStausChanged.
            if (PropertyComparer.SetProperty(ref _interactable, Interactable))
                EvaluateAndTransitionToSelectionState(null);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Add-ons are released without first being turned off, unlike in SetConfigure.
            foreach (ISliderConfigure configure in _configures)
                configure.Release();
            _configures.Clear();
            if (_sliderStyle != null)
                _sliderStyle.UnloadStyle();
            _slider.onValueChanged.RemoveListener(OnSliderValueChanged);
        }

        /// <summary>
        /// Both node styles share one NodeSliderStyle, so switching between them only changes its
        /// node type.
        /// </summary>
        private void LoadStyle(SliderStyle style)
        {
            _style = style;
            // CircleNode and RectangleNode both map to the Node style.
            SliderStyleEnum styleEnum = style == SliderStyle.Normal ? SliderStyleEnum.Normal : SliderStyleEnum.Node;
            // The style object is replaced only when the kind of style changes; for example,
            // CircleNode to RectangleNode keeps the same object.
            if (_sliderStyle == null || SliderStyleHelper.GetInternalStyleEnum(_sliderStyle) != styleEnum)
            {
                if (_sliderStyle != null)
                    _sliderStyle.UnloadStyle();
                _sliderStyle = SliderStyleHelper.CreateStyle(styleEnum);
                _sliderStyle.SetTarget(this);
                _sliderStyle.LoadStyle();
            }
            // For Normal there is no node style, so nothing is set.
            WithNodeStyle(nodeStyle => nodeStyle.NodeTypeEnum = style == SliderStyle.CircleNode ? NodeTypeEnum.Circle : NodeTypeEnum.Rectangle);
        }

        private void WithNodeStyle(Action<NodeSliderStyle> action)
        {
            NodeSliderStyle nodeStyle = _sliderStyle as NodeSliderStyle;
            if (nodeStyle != null)
                action(nodeStyle);
        }

        private void OnNodeSpriteChanged(string key, Sprite sprite)
        {
            WithNodeStyle(nodeStyle => nodeStyle.UpdateNodeIcon());
        }

        private void OnSliderValueChanged(float value)
        {
            Notify(sliderEvent => sliderEvent.OnValueChanged(value));
        }

        /// <summary>
        /// The sprite swaps of the slider's parts and the style follow the transition state.
        /// </summary>
        private void OnStausChanged(TranstionStaus staus)
        {
            // Includes inactive children, so hidden add-on parts keep up with the state too.
            foreach (ImageSpriteSwap imageSpriteSwap in GetComponentsInChildren<ImageSpriteSwap>(true))
                imageSpriteSwap.TranstionStaus = staus;
            _sliderStyle.OnTranstionStausChanged(staus);
        }

        private void Notify(Action<ISliderEvent> action)
        {
            // The style is notified before any add-on.
            ISliderEvent styleEvent = _sliderStyle as ISliderEvent;
            if (styleEvent != null)
                action(styleEvent);
            foreach (ISliderConfigure configure in _configures)
            {
                ISliderEvent configureEvent = configure as ISliderEvent;
                if (configureEvent != null)
                    action(configureEvent);
            }
        }
    }
}
