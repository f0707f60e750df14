/*
 * Controls a numeric spin box built from an input field and plus and minus buttons. Init finds the
 * prefab's parts once and wires the button clicks to step CurrentValue and the end of text editing
 * to parse the typed value. Values set through the property setters are truncated in Int mode, the
 * minimum is kept at or below the maximum, the current value is clamped, the text and button
 * interactability are refreshed, and OnValueChanged is raised when the value changes. Style moves
 * the same three functional objects between the loose and compact container layouts.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;


namespace MeldeLor.UI
{
    public class NumberInput : UIBehaviour
    {

        #region defining

        /// <summary>
        /// Serialized backing fields; the property setters truncate and clamp what they write, and
        /// the value getters read through GetValue.
        /// </summary>
        [SerializeField] internal Style _style = global::MeldeLor.UI.Style.Loose;
        [SerializeField] internal ValueType _valueType = global::MeldeLor.UI.ValueType.Int;
        [SerializeField] internal bool _interactable = true;



        [SerializeField] internal float _looseMinusSize = 30;
        [SerializeField] internal float _loosePlusSize = 30;

        [SerializeField] internal float _compactMinusAndPlusSize = 30;

        [SerializeField] internal float _minValue = 0f;
        [SerializeField] internal float _maxValue = 10;
        [SerializeField] internal float _stepValue = 1;
        [SerializeField] internal float _currentValue;

        /// <summary>
        /// Raised with the new value only when the clamped value differs from the stored one.
        /// </summary>
        public UnityEvent<float> OnValueChanged;

        #endregion

        #region property
        
        public GameObject InputGo { get; private set; }
        public GameObject PlusGo { get; private set; }
        public GameObject MinusGo { get; private set; }

        public Style Style
        {
            get => _style;
            set
            {
                if (SetPropertyUtility.SetStruct(ref _style, value))
                    UpdateStyle();
            }
        }
        /// <summary>
        /// Stored values keep any fraction; switching to Int only changes how they are read,
        /// through GetValue.
        /// </summary>
        public ValueType ValueType
        {
            get => _valueType;
            set
            {
                if (!SetPropertyUtility.SetStruct(ref _valueType, value))
                    return;
                
                UpdateValueType();
                UpdateInputText();
            }
        }
        public bool Interactable
        {
            get => _interactable;
            set
            {
                if (SetPropertyUtility.SetStruct(ref _interactable, value))
                    UpdateInteractable();
            }
        }
        


        /// <summary>
        /// With minimum 0 and current 8 in Int mode, setting 5.7 stores 5 and pulls the current
        /// value down to 5. A value below the minimum is raised to it.
        /// </summary>
        public float MaxValue
        {
            get => GetValue(_maxValue);
            set
            {
                if (ValueType == ValueType.Int)
                    value = (int)value;

                value = Mathf.Max(value, MinValue);

                if (!SetPropertyUtility.SetStruct(ref _maxValue, value))
                    return;

                CurrentValue = Mathf.Clamp(CurrentValue, MinValue, MaxValue);
                
                UpdateInteractable();
            }
        }

        public float MinValue
        {
            get => GetValue(_minValue);
            set
            {
                if (ValueType == ValueType.Int)
                    value = (int)value;

                // Capped at the maximum, so the minimum never exceeds it.
                value = Mathf.Min(value, MaxValue);
                
                if (!SetPropertyUtility.SetStruct(ref _minValue, value))
                    return;

                CurrentValue = Mathf.Clamp(CurrentValue, MinValue, MaxValue);
                
                UpdateInteractable();

            }
        }

        /// <summary>
        /// Neither clamped nor checked for change; a step larger than the range lands on a bound,
        /// because the current-value setter clamps.
        /// </summary>
        public float StepValue
        {
            get => GetValue(_stepValue);
            set
            {
                if (ValueType == ValueType.Int)
                    value = (int)value;

                _stepValue = value;
            }
        }

        /// <summary>
        /// In Int mode 3.9 becomes 3 before clamping; (int) truncates toward zero, so -2.7 becomes
        /// -2.
        /// </summary>
        public float CurrentValue
        {
            get => GetValue(_currentValue);
            set
            {
                if (ValueType == ValueType.Int)
                    value = (int)value;

                value = Mathf.Clamp(value, MinValue, MaxValue);

                if (!SetPropertyUtility.SetStruct(ref _currentValue, value)) 
                    return;
                
                UpdateInputText();
                UpdateInteractable();

                OnValueChanged?.Invoke(CurrentValue);

            }
        }

        /// <summary>
        /// Negative sizes become 0. The layout element is found in InitHierarchy, so these size
        /// setters need the component to have been enabled once.
        /// </summary>
        public float LooseMinusSize
        {
            get => _looseMinusSize;
            set
            {
                value = Mathf.Max(0, value);
                if (SetPropertyUtility.SetStruct(ref _looseMinusSize, value))
                    _looseMinusLayoutElement.preferredWidth = value;
            }
        }

        public float LoosePlusSize
        {
            get => _loosePlusSize;
            set
            {
                value = Mathf.Max(0, value);
                if (SetPropertyUtility.SetStruct(ref _loosePlusSize, value))
                    _loosePlusLayoutElement.preferredWidth = value;
            }
        }

        public float CompactMinusAndPlusSize
        {
            get => _compactMinusAndPlusSize;
            set
            {
                value = Mathf.Max(0, value);
                if (SetPropertyUtility.SetStruct(ref _compactMinusAndPlusSize, value))
                    _compactMinusAndPlusLayoutElement.preferredWidth = value;
            }
        }

        #endregion

        /// <summary>
        /// Not serialized, so each loaded instance starts uninitialised; the guard keeps repeated
        /// OnEnable calls from adding the listeners again.
        /// </summary>
        [NonSerialized] bool _initialized;

        InputField _input;
        Button _plus;
        Button _minus;

        GameObject _inputRootInLooseStyle;
        GameObject _plusRootInLooseStyle;
        GameObject _minusRootInLooseStyle;

        GameObject _inputRootInCompactStyle;
        GameObject _plusRootInCompactStyle;
        GameObject _minusRootInCompactStyle;

        LayoutElement _looseMinusLayoutElement;
        LayoutElement _loosePlusLayoutElement;

        LayoutElement _compactMinusAndPlusLayoutElement;


        /// <summary>
        /// Init runs first because the updates use the references it finds; every view is refreshed
        /// on each enable.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            Init();
            UpdateStyle();
            UpdateInteractable();
            UpdateValueType();
            UpdateInputText();
        }

        void Init()
        {
            if (_initialized)
                return;

            _initialized = true;

            InitHierarchy();
            InitFunc();
        }

        void InitHierarchy()
        {
            var root = gameObject; //NumberInput预制体根节点
            InputGo = NumberInputUtils.GetFuncInput(root);
            PlusGo = NumberInputUtils.GetFuncPlus(root);
            MinusGo = NumberInputUtils.GetFuncMinus(root);

            _inputRootInLooseStyle = NumberInputUtils.GetLooseInput(root);
            _plusRootInLooseStyle = NumberInputUtils.GetLoosePlus(root);
            _minusRootInLooseStyle = NumberInputUtils.GetLooseMinus(root);

            _inputRootInCompactStyle = NumberInputUtils.GetCompactInput(root);
            _plusRootInCompactStyle = NumberInputUtils.GetCompactPlus(root);
            _minusRootInCompactStyle = NumberInputUtils.GetCompactMinus(root);

            var compactBtnsRoot = NumberInputUtils.GetCompactBtns(root);

            // A missing part stops initialisation with an exception, and the listeners are then
            // not attached.
            if (InputGo == null ||
                PlusGo == null ||
                MinusGo == null ||
                _inputRootInLooseStyle == null ||
                _plusRootInLooseStyle == null ||
                _minusRootInLooseStyle == null ||
                _inputRootInCompactStyle == null ||
                _plusRootInCompactStyle == null ||
                _minusRootInCompactStyle == null ||
                compactBtnsRoot == null
               )
                throw new System.NullReferenceException("NumberInput Hierarchy has changed.");

            _looseMinusLayoutElement = _minusRootInLooseStyle.GetComponent<LayoutElement>();
            _loosePlusLayoutElement = _plusRootInLooseStyle.GetComponent<LayoutElement>();

            _compactMinusAndPlusLayoutElement = compactBtnsRoot.GetComponent<LayoutElement>();
        }
        /// <summary>
        /// Listens for the end of editing, not for each keystroke.
        /// </summary>
        void InitFunc()
        {
            _input = InputGo.GetComponent<InputField>();
            _plus = PlusGo.GetComponent<Button>();
            _minus = MinusGo.GetComponent<Button>();

            if (_input == null ||
                _plus == null ||
                _minus == null)
                throw new System.NullReferenceException("NumberInput Hierarchy Func has changed.");

            _plus.onClick.AddListener(OnBtnPlus);
            _minus.onClick.AddListener(OnBtnMinus);
            _input.onEndEdit.AddListener(OnTextValueChanged);
        }

        /// <summary>
        /// With current 9, step 1 and maximum 10, the result is 10, after which the plus button
        /// becomes non-interactable.
        /// </summary>
        void OnBtnPlus()
        {
            CurrentValue += StepValue;
        }

        void OnBtnMinus()
        {
            CurrentValue -= StepValue;
        }

        /// <summary>
        /// float.Parse uses the current culture; text it cannot parse throws, and the catch puts
        /// the current value back into the field.
        /// </summary>
        void OnTextValueChanged(string value)
        {
            try
            {
                CurrentValue = float.Parse(value);
                // The setter rewrites the text only when the value changes; out-of-range text that
                // clamps to the current value is replaced here.
                UpdateInputText();
            }
            catch (Exception)
            {
                UpdateInputText();
            }
        }

        /// <summary>
        /// Only the three functional objects move; the style containers stay where they are.
        /// </summary>
        void UpdateStyle()
        {
            switch (Style)
            {
                case global::MeldeLor.UI.Style.Loose:
                    SetParent(MinusGo, _minusRootInLooseStyle);
                    SetParent(PlusGo, _plusRootInLooseStyle);
                    SetParent(InputGo, _inputRootInLooseStyle);
                    break;
                case global::MeldeLor.UI.Style.Compact:
                    SetParent(MinusGo, _minusRootInCompactStyle);
                    SetParent(PlusGo, _plusRootInCompactStyle);
                    SetParent(InputGo, _inputRootInCompactStyle);
                    break;
            }
        }
        
        void UpdateValueType()
        {
            switch (ValueType)
            {
                case global::MeldeLor.UI.ValueType.Int:
                    _input.contentType = InputField.ContentType.IntegerNumber;
                    break;
                case global::MeldeLor.UI.ValueType.Float:
                    _input.contentType = InputField.ContentType.DecimalNumber;
                    break;
            }
        }
        /// <summary>
        /// In Int mode the value has already been truncated by GetValue, so the text shows no
        /// fraction.
        /// </summary>
        void UpdateInputText()
        {
            switch (ValueType)
            {
                case global::MeldeLor.UI.ValueType.Int:
                    _input.text = CurrentValue.ToString();
                    break;
                case global::MeldeLor.UI.ValueType.Float:
                    _input.text = CurrentValue.ToString();
                    break;
            }
        }

        /// <summary>
        /// Truncates toward zero in Int mode; Float values pass through unchanged.
        /// </summary>
        float GetValue(float value)
        {
            if (ValueType == ValueType.Int)
                return (int)value;
            return value;
        }
        /// <summary>
        /// 设置按钮交互性
        /// </summary>
        void UpdateInteractable()
        {
            // Plus is disabled at the maximum and minus at the minimum; the input depends only on
            // Interactable.
            _plus.interactable = IsPlusInteractable();
            _minus.interactable = IsMinusInteractable();
            _input.interactable = IsInputInteractable();
        }
        bool IsMinusInteractable()
        {
            return CurrentValue > MinValue && Interactable;
        }
        bool IsPlusInteractable()
        {
            return CurrentValue < MaxValue && Interactable;
        }
        bool IsInputInteractable()
        {
            return Interactable;
        }

        /// <summary>
        /// With worldPositionStays false, local values are kept, and full-stretch anchors with zero
        /// offsets make the child fill its container.
        /// </summary>
        static void SetParent(GameObject child, GameObject parent)
        {
            child.transform.SetParent(parent.GetComponent<RectTransform>(), false);
            var rt = child.GetComponent<RectTransform>();
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            rt.offsetMin = Vector2.zero;
            rt.offsetMax = Vector2.zero;

            
        }
    }


}
