/*
 * A Unity time picker: an input field opens a panel of hour, minute and second columns of buttons,
 * plus AM/PM toggles in the 12-hour format. A TimeData object holds the selected time and, from
 * most of its setters, calls back into the picker, which rewrites the input text and raises
 * OnTimeChanged. Row clicks, typed text parsed by TextParseTimeData and toggle changes all write
 * into that TimeData; the affected column then scrolls to the chosen row with an eased animation
 * and highlights it. Awake must find the child objects before Time is assigned, and Start must
 * build the rows before SetFormat can rebuild the hour column. Closing the panel raises
 * OnTimePicked.
 */
using System;
using System.Collections;
using TaskManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MeldeLor.UI.Extension;

namespace MeldeLor.UI
{
    /// <summary>
    /// Expects child objects at fixed paths (InputField, PickerPanel with HourView, MinuteView,
    /// SecondView and ExtendPanel, and Template); Awake looks them up by those paths and Start
    /// fills the columns with copies of Template.
    /// </summary>
    public class TimePicker : MonoBehaviour
    {
        /// <summary>
        /// Each column pairs a TimeScrollRect, which animates the scroll position, with a
        /// ButtonGroup, which tints the selected row; both work on the same Viewport/Content of
        /// that view.
        /// </summary>
        private TimeScrollRect _hourScrollRect;
        private ButtonGroup _hourButtonGroup;
        private TimeScrollRect _minuteScrollRect;
        private ButtonGroup _minuteButtonGroup;
        private TimeScrollRect _secondScrollRect;
        private ButtonGroup _secondButtonGroup;
        /// <summary>
        /// The current time; it is assigned only through the Time property, so its change callback
        /// stays wired to this picker.
        /// </summary>
        private TimeData _timeData;
        /// <summary>
        /// Open state seen at the last mouse release; Update compares against it so it acts only
        /// when the state flips.
        /// </summary>
        private bool _isFocus;
        /// <summary>
        /// Set at the end of Start once every column has its rows; before that, the Time setter and
        /// SetFormat skip the scroll and hour-rebuild steps that need those rows.
        /// </summary>
        private bool _scrollViewReady;

        public  TimePickerEvent OnTimePicked { get; set; }
        public TimeChangedEvent OnTimeChanged { get; set; }

        /// <summary>
        /// 查询当前输入框组件
        /// </summary>
        public InputField InputField { get; private set; }

        /// <summary>
        /// 查询当前删除按钮组件
        /// </summary>
        public Button CleanButton { get; private set; }

        /// <summary>
        /// 查询当前图标组件
        /// </summary>
        public Image Icon { get; private set; }

        /// <summary>
        /// 查询当前时间控件UI面板组件
        /// </summary>
        public Image PickerPanel { get; private set; }

        /// <summary>
        /// 查询当前小时列表组件数据
        /// </summary>
        public ScrollViewExtend HourView { get; private set; }
        /// <summary>
        /// 查询当前分钟列表组件数据
        /// </summary>
        public ScrollViewExtend MinuteView { get; private set; }

        /// <summary>
        /// 查询当前秒钟列表组件数据
        /// </summary>
        public ScrollViewExtend SecondView { get; private set; }

        /// <summary>
        /// 查询当前上午和下午控件面板组件
        /// </summary>
        public Image ExtendPanel { get; private set; }

        /// <summary>
        /// 查询当前上午单选框组件
        /// </summary>
        public Toggle AmToggle { get; private set; }

        /// <summary>
        /// 查询当前下午单选框组件
        /// </summary>
        public Toggle PmToggle { get; private set; }

        /// <summary>
        /// 查询当前时间点模板按钮组件
        /// </summary>
        public Button Template { get; private set; }

        /// <summary>
        /// 设置和查询当前控件的样式格式
        /// </summary>
        public Style CurrentStyle
        {
            get { return _timeData.Style; }
            set
            {
                _timeData.Style = value;
                // The data's Style setter raises no change callback, so SetStyle also shows or
                // hides the seconds column, resizes the panel and rewrites the text when seconds
                // are dropped.
                SetStyle(_timeData.Style);
            }
        }

        /// <summary>
        /// 设置和查询当前控件的时间格式
        /// </summary>
        public Format CurrentFormat
        {
            get { return _timeData.Format; }
            set
            {
                _timeData.Format = value;
                // The data's Format setter has already converted the stored hour and raised the
                // change callback; SetFormat then updates the AM/PM toggles and rebuilds the hour
                // column with 12 or 24 rows.
                SetFormat(_timeData.Format);
            }
        }

        /// <summary>
        /// 设置和查询当前控件的时间数据
        /// </summary>
        public TimeData Time
        {
            get { return _timeData; }
            set {
                // Detaching the old object stops it from writing into this picker's input field
                // after it has been replaced.
                if (_timeData != null)
                    _timeData.TimeChangedAction = null;
                _timeData = value;
                _timeData.TimeChangedAction = OnTimeDataChanged;

                //选中时间点
                // The lists exist from Start on; Start itself marks the time's rows.
                if(!_timeData.IsEmpty && _scrollViewReady) SetScrollView();

                //设置输入框文本
                InputField.text = _timeData.ToString();
            }
        }

        /// <summary>
        /// 刷新当前的时间控件UI
        /// </summary>
        public void Refresh()
        {
            // Repositions, relabels and re-highlights the existing rows; it adds or removes none,
            // so it relies on the rows made in Start or by SetFormat.
            ReFillHour();
            ReFillMinute();
            ReFillSecond();
        }

        /// <summary>
        /// InputField must be found before Time is assigned at the end, since the Time setter
        /// writes the input text. That write also raises onValueChanged, which OnInputValueChanged
        /// ignores because the text is empty and the field is unfocused.
        /// </summary>
        private void Awake()
        {
            //输入框组件
            InputField = transform.Find("InputField").GetComponent<InputField>();
            // Programmatic text writes reach this listener too; OnInputValueChanged filters them
            // out with its focus check.
            InputField.onValueChanged.AddListener(OnInputValueChanged);
            
            //删除按钮组件
            CleanButton = transform.Find("InputField/CleanButton").GetComponent<Button>();
            // Emptying the time clears the input text through the change callback, unless the
            // field has focus at that moment.
            CleanButton.onClick.AddListener(OnCleanTimeData);

            //输入框图片组件
            Icon = transform.Find("InputField/Icon").GetComponent<Image>();

            //时间选择面板
            PickerPanel = transform.Find("PickerPanel").GetComponent<Image>();

            //小时ScrollView组件数据
            HourView = transform.Find("PickerPanel/HourView").GetComponent<ScrollViewExtend>();
            // Each TimeScrollRect adds a pointer listener to its view so the vertical scrollbar
            // shows only while hovered.
            _hourScrollRect = new TimeScrollRect(HourView);
            // No buttons are read here; CollectButtons has to run after the rows exist.
            _hourButtonGroup = new ButtonGroup(HourView.transform.Find("Viewport/Content"));

            //分钟ScrollView组件数据
            MinuteView = transform.Find("PickerPanel/MinuteView").GetComponent<ScrollViewExtend>();
            _minuteScrollRect = new TimeScrollRect(MinuteView);
            _minuteButtonGroup = new ButtonGroup(MinuteView.transform.Find("Viewport/Content"));

            //秒钟ScrollView组件数据
            SecondView = transform.Find("PickerPanel/SecondView").GetComponent<ScrollViewExtend>();
            _secondScrollRect = new TimeScrollRect(SecondView);
            _secondButtonGroup = new ButtonGroup(SecondView.transform.Find("Viewport/Content"));
            
            //扩展选项面板
            ExtendPanel = transform.Find("PickerPanel/ExtendPanel").GetComponent<Image>();

            //12H制上午标记组件
            AmToggle = transform.Find("PickerPanel/ExtendPanel/AmToggle").gameObject.GetComponent<Toggle>();
            AmToggle.onValueChanged.AddListener(OnAmToggle);

            //12H制下午标记组件
            PmToggle = transform.Find("PickerPanel/ExtendPanel/PmToggle").gameObject.GetComponent<Toggle>();
            // The PM handler only recolors its own label; IsAm is written by the AM handler, so a
            // PM change reaches the time only when the AM toggle changes with it.
            PmToggle.onValueChanged.AddListener(OnPmToggle);

            //模板的按钮
            Template = transform.Find("Template").gameObject.GetComponent<Button>();
            Text text = Template.GetComponentInChildren<Text>();
            // Every row is a copy of Template, so setting the label alignment once here carries
            // over to all rows created later.
            text.alignment = TextAnchor.MiddleLeft;

            //时间数据
            Time = new TimeData();

            //时间选择完成后的事件
            OnTimePicked = new TimePickerEvent();

            //时间修改后的事件
            OnTimeChanged = new TimeChangedEvent();
        }

        /// <summary>
        /// Runs after Awake, so the columns are built with the format and style current at that
        /// point; each column is configured, filled with Template copies, then labelled and
        /// positioned, and only after all three is the ready flag set.
        /// </summary>
        private void Start()
        {
            //scrollView的默认设置
            ScrollViewDefaultSetting(HourView);
            
            //生成小时模板
            CreateHourItem();
            // With an empty time the stored hour is -1, so the highlight index is -1 (24-hour) or
            // -2 (12-hour) and no row is tinted.
            ReFillHour();

            //scroll view的默认设置
            ScrollViewDefaultSetting(MinuteView);

            //生成分钟模板
            CreateMinuteItem();
            ReFillMinute();

            //scroll view的默认设置
            ScrollViewDefaultSetting(SecondView);

            //生成秒钟模板
            CreateSecondItem();
            ReFillSecond();

            //就绪
            _scrollViewReady = true;

            //设置样式
            SecondView.gameObject.SetActive(_timeData.Style == Style.HourMinuteSecond);

            //设置格式
            ExtendPanel.gameObject.SetActive(_timeData.Format == Format._12HourSystem);

            // The panel starts closed; Update opens it when a mouse release hits the picker.
            PickerPanel.gameObject.SetActive(false);
            // Scale is set to one so the panel appears at full size when Update activates it.
            PickerPanel.rectTransform.localScale = Vector3.one;
        }

        /// <summary>
        /// Receives every change callback from the current TimeData.
        /// </summary>
        private void OnTimeDataChanged(TimeData data)
        {
            // While the user types, the text is left alone so that field-by-field updates from
            // parsing do not overwrite what is being typed; Update rewrites it when the panel
            // closes.
            if(!InputField.isFocused)
                InputField.text = _timeData.ToString();
            OnTimeChanged?.Invoke(data);
        }

        /// <summary>
        /// Only a left-button release re-evaluates the open state. The helper's hit test on this
        /// object becomes the new state; on a flip the clean button and panel follow it, the icon
        /// takes the opposite, and the columns scroll to the stored time. Closing also rewrites the
        /// text from the data, replacing any partial typing, and raises OnTimePicked.
        /// </summary>
        private void Update()
        {
            if(!Input.GetMouseButtonUp(0)) return;

            //点击UI同时输入框是否拥有焦点
            bool isUiAndInputSelect = UiRaycastHelper.IsHitUi(gameObject);
			
			//焦点状态是否 != 点击UI状态
			if (_isFocus != isUiAndInputSelect)
			{
				//状态不同时处理
				CleanButton.gameObject.SetActive(isUiAndInputSelect);
				Icon.gameObject.SetActive(!isUiAndInputSelect);
                PickerPanel.gameObject.SetActive(isUiAndInputSelect);
                
                //选中时间点
                if(!_timeData.IsEmpty) SetScrollView();

				if (!isUiAndInputSelect)
				{
                    InputField.text = _timeData.ToString();
                    //触发一次选择完成回调
                    OnTimePicked?.Invoke(_timeData);
				}
			}

            // Stored on every release, so further clicks inside an open picker do no more work.
            _isFocus = isUiAndInputSelect;
        }

        private void OnDestroy()
        {
            // Stops any scroll animation still running on each column.
            _hourScrollRect.Dispose();
            _minuteScrollRect.Dispose();
            _secondScrollRect.Dispose();
        }

        #region ScrollView

        /// <summary>
        /// 滚动到当前时间点
        /// </summary>
        private void SetScrollView()
        {
            int defaultValue = 0;
            int minute = defaultValue;
            int second = defaultValue;
            int hour = defaultValue;

            // Both callers already skip empty times; an empty time would send every column to its
            // first row.
            if (!_timeData.IsEmpty)
            {
                hour = _timeData.Hour;
                minute = _timeData.Minute;
                second = _timeData.Second;
            }

            // Each scroll also re-highlights the matching row in its column.
            HourScrollTo(hour);
            MinuteScrollTo(minute);
            SecondScrollTo(second);
        }

        /// <summary>
        /// 设置ScrollView的属性等
        /// </summary>
        /// <param name="scrollView"></param>
        private void ScrollViewDefaultSetting(ScrollViewExtend scrollView)
        {
            // The scrollbar stays hidden until the pointer enters the view, when TimeScrollRect
            // shows it.
            scrollView.VerticalVisibleType = VerticalVisibleType.Hide;
            scrollView.HorizontalLock = false;
            
            var scrollbar = scrollView.transform.Find("Scrollbar Vertical").GetComponentInChildren<ScrollbarExtend>(true);
            scrollbar.StyleType = ScrollbarStyleType.Button;
        }

        /// <summary>
        /// 计算内容的高度
        /// </summary>
        /// <param name="view"></param>
        /// <param name="templateHeight"></param>
        private void CalculateContentHeight(RectTransform view, float templateHeight)
        {
            //得到ScrollView组件内容Content
            RectTransform content = view.transform.Find("Viewport/Content") as RectTransform;

            // Visible row count: the view height is truncated to an int and divided by the row
            // height. Example: a view 200 high with rows 40 high gives 5, so 4 placeholder rows.
            float scrollViewPlaceholder = (int)view.rect.size.y / templateHeight;
            scrollViewPlaceholder = scrollViewPlaceholder - 1;

            float contentHeight = 0f;
            // Comparing transforms tells the hour view apart from the minute and second views,
            // which both hold 60 rows.
            if (view == HourView.transform)
            {
                // Content holds all rows plus one viewport less a row of blank space, so the
                // scroll range is (rows - 1) row heights and the last row can reach the top.
                // Example: 24 hours, 4 placeholders, rows 40 high gives 40 * 28 = 1120.
                contentHeight = Format._12HourSystem == _timeData.Format ?
                    templateHeight * (12 + scrollViewPlaceholder) : templateHeight * (24 + scrollViewPlaceholder);

            }
            else
            {
                contentHeight = templateHeight * (60 + scrollViewPlaceholder);
            }

            // Sets the bottom-left offset to -contentHeight and the top-right offset to 0, so with
            // anchors on the top edge the content is contentHeight tall and extends downward like
            // the rows.
            content.offsetMin = new Vector2(0, -contentHeight);
            content.offsetMax = new Vector2(0, 0);
        }

        /// <summary>
        /// 新建一个ScrollView上的模板副本
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="height"></param>
        private GameObject NewTemplateObj(Transform parent, float height)
        {
            // Rows are placed one row height apart, starting at y = 0 and going down: row 3 with
            // height 40 sits at y = -120.
            var go = Instantiate(Template.gameObject);
            // Passing false keeps local values, so the copy is laid out inside the column rather
            // than keeping its world position.
            go.transform.SetParent(parent, false);
            go.transform.localScale = Vector3.one;

            (go.transform as RectTransform).anchoredPosition = new Vector2(0, height);
            return go;
        }

        /// <summary>
        /// 创建小时的相关ScrollView模板
        /// </summary>
        private void CreateHourItem()
        {
            // DestroyImmediate removes the old rows at once, so childCount and GetChild in
            // ReFillHour right after see only the new rows; a deferred destroy would leave the old
            // ones at the lower indexes until the frame ends.
            for (int i = _hourScrollRect.Content.childCount - 1; i >= 0; i--)
                DestroyImmediate(_hourScrollRect.Content.GetChild(i).gameObject);

            // Row height comes from the template's sizeDelta.y, the same value ReFillHour and
            // CalculateContentHeight use.
            float height = (Template.transform as RectTransform).sizeDelta.y;

            var totalCount = (Format._24HourSystem == _timeData.Format) ? 24 : 12;
            for (int i = 0; i < totalCount; i++)
            {
                var go = NewTemplateObj(_hourScrollRect.Content, -height * i);
                // The delegate captures this row's own object, so a click reads that row's label.
                go.GetComponent<Button>().onClick.AddListener(delegate { OnHourBtnClick(go); });
            }
        }

        /// <summary>
        /// 刷新小时相关的ScrollView内容items
        /// </summary>
        private void ReFillHour()
        {
            float height = (Template.transform as RectTransform).sizeDelta.y;

            var totalCount = (Format._24HourSystem == _timeData.Format) ? 24 : 12;
            //刷新
            for (int i = 0; i < totalCount; i++)
            {
                GameObject go = _hourScrollRect.Content.GetChild(i).gameObject;
                (go.transform as RectTransform).anchoredPosition = new Vector2(0, -(height * i));
                // 12-hour rows show 01 to 12 and 24-hour rows 00 to 23, so row i is labelled i + 1
                // in the 12-hour format.
                int realIndex = Format._24HourSystem == _timeData.Format ? i : i + 1;
                // Two-digit labels such as "05" are parsed back to numbers by the click handlers.
                go.GetComponentInChildren<Text>(true).text = realIndex.ToString("D2");
                go.gameObject.SetActive(true);
            }

            //计算出小时的高度
            CalculateContentHeight(HourView.transform as RectTransform, height);
            // Buttons are re-collected because CreateHourItem may have replaced the rows.
            _hourButtonGroup.CollectButtons();
            // The row index is the hour itself in the 24-hour format and the hour minus 1 in the
            // 12-hour format, so 12 o'clock is row 11.
            _hourButtonGroup.NotifyButtonClick(Format._24HourSystem == _timeData.Format ? Time.Hour : Time.Hour - 1);
        }

        /// <summary>
        /// 创建分钟的相关ScrollView模板
        /// </summary>
        private void CreateMinuteItem()
        {
            // Called once from Start; unlike CreateHourItem it does not remove existing rows
            // first.
            float height = (Template.transform as RectTransform).sizeDelta.y;

            var totalCount = 60;
            for (int i = 0; i < totalCount; i++)
            {
                var go = NewTemplateObj(_minuteScrollRect.Content, -height * i);
                go.GetComponent<Button>().onClick.AddListener(delegate { OnMinuteBtnClick(go); });
            }
        }

        /// <summary>
        /// 刷新分钟相关的ScrollView内容items
        /// </summary>
        private void ReFillMinute()
        {
            float height = (Template.transform as RectTransform).sizeDelta.y;

            var totalCount = 60;
            //刷新
            for (int i = 0; i < totalCount; i++)
            {
                GameObject go = _minuteScrollRect.Content.GetChild(i).gameObject;
                (go.transform as RectTransform).anchoredPosition = new Vector2(0, -(height * i));
                // The label equals the row index, so the highlight index is the minute itself.
                go.GetComponentInChildren<Text>(true).text = i.ToString("D2");
                go.gameObject.SetActive(true);
            }

            //计算出分钟的高度
            CalculateContentHeight(MinuteView.transform as RectTransform, height);

            _minuteButtonGroup.CollectButtons();
            // An empty time gives -1 here, so no row is tinted.
            _minuteButtonGroup.NotifyButtonClick(Time.Minute);
        }

        /// <summary>
        /// 创建秒钟的相关ScrollView模板
        /// </summary>
        private void CreateSecondItem()
        {
            float height = (Template.transform as RectTransform).sizeDelta.y;

            var totalCount = 60;
            for (int i = 0; i < totalCount; i++)
            {
                var go = NewTemplateObj(_secondScrollRect.Content, -height * i);
                go.GetComponent<Button>().onClick.AddListener(delegate { OnSecondBtnClick(go); });
            }
        }

        /// <summary>
        /// 刷新秒钟相关的ScrollView内容items
        /// </summary>
        private void ReFillSecond()
        {
            float height = (Template.transform as RectTransform).sizeDelta.y;

            var totalCount = 60;

            //刷新
            for (int i = 0; i < totalCount; i++)
            {
                GameObject go = _secondScrollRect.Content.GetChild(i).gameObject;

                (go.transform as RectTransform).anchoredPosition = new Vector2(0, -(height * i));
                go.GetComponentInChildren<Text>(true).text = i.ToString("D2");

                go.gameObject.SetActive(true);
            }

            //计算出秒钟的高度
            CalculateContentHeight(SecondView.transform as RectTransform, height);

            _secondButtonGroup.CollectButtons();
            // The seconds column is filled and highlighted even while the style hides it, so
            // showing it later needs no rebuild.
            _secondButtonGroup.NotifyButtonClick(Time.Second);
        }

        #endregion

        #region SetView Wrappered

        /// <summary>
        /// 设置样式
        /// </summary>
        private void SetStyle(Style style)
        {
            bool hasSecond = Style.HourMinuteSecond == style;
            SecondView.gameObject.SetActive(hasSecond);
            // The data's Style setter zeroes the seconds without raising a callback, so the text
            // is rewritten here; when seconds are shown again the data does not change and the
            // text is left as is.
            if (!hasSecond && !_timeData.IsEmpty)
                InputField.text = _timeData.ToString();
            Vector2 hourSize = (HourView.transform as RectTransform).sizeDelta;
            Vector2 minuteSize = (MinuteView.transform as RectTransform).sizeDelta;
            Vector2 secondSize = (SecondView.transform as RectTransform).sizeDelta;
            float pickerHeight = PickerPanel.rectTransform.sizeDelta.y;
            // Panel width becomes the sum of the visible column widths and its height is kept.
            // Example: columns 80 wide give 240 with seconds and 160 without.
            PickerPanel.rectTransform.sizeDelta = hasSecond ?
                new Vector2(hourSize.x + minuteSize.x + secondSize.x, pickerHeight) : new Vector2(hourSize.x + minuteSize.x, pickerHeight);
        }

        /// <summary>
        /// 设置时间格式
        /// </summary>
        private void SetFormat(Format format)
        {
            // The data has already converted its hour and AM/PM by now, since CurrentFormat writes
            // the data first.
            ExtendPanel.gameObject.SetActive(Format._12HourSystem == format);
            if (Format._12HourSystem == format)
            {
                // Changing a toggle fires its handler; OnAmToggle writes back the same IsAm, which
                // the IsAm setter ignores.
                AmToggle.isOn = _timeData.IsAm;
                PmToggle.isOn = !_timeData.IsAm;
            }

            // Before Start there are no hour rows to rebuild; Start builds them with whatever
            // format is current then.
            if (!_scrollViewReady) return;
            float height = (Template.transform as RectTransform).sizeDelta.y;

            float scrollViewPlaceholder = (int)(HourView.transform as RectTransform).sizeDelta.y / height;
            scrollViewPlaceholder = scrollViewPlaceholder - 1;

            // Example: a view 200 high with rows 40 high gives 4 placeholders, so 12-hour content
            // is 40 * 16 = 640 and 24-hour content is 40 * 28 = 1120.
            float contentHeight = Format._24HourSystem == format ? height * (24 + scrollViewPlaceholder) : height * (12 + scrollViewPlaceholder);
            _hourScrollRect.Content.offsetMin = new Vector2(0, -contentHeight);
            _hourScrollRect.Content.offsetMax = new Vector2(0, 0);

            // The hour rows are replaced because their count changes between 12 and 24; ReFillHour
            // then recomputes the content height and re-collects the buttons.
            CreateHourItem();
            ReFillHour();

            // Scrolls to the converted hour; for example, 15 becomes 3 PM and lands on row 2.
            HourScrollTo(_timeData.Hour);
        }

        #endregion

        /// <summary>
        /// 小时列表上的时间点选中
        /// </summary>
        private void OnHourBtnClick(GameObject go)
        {
            string txt = go.GetComponentInChildren<Text>().text;
            // The row label is the hour value itself, so "07" gives 7; in the 12-hour format the
            // labels 01 to 12 are already 12-hour values.
            int hour = int.Parse(txt);

            // On an empty time this first value also sets minute and second to 0, and the change
            // callback updates the text.
            _timeData.Hour = hour;

            HourScrollTo(hour);
        }

        /// <summary>
        /// 滚动到小时
        /// </summary>
        /// <param name="hour"></param>
        private void HourScrollTo(int hour)
        {
            // Maps an hour to a normalized position where 1 is the top row and 0 the bottom.
            // 12-hour values 1..12 become rows 0..11, and negative input clamps to row 0. Example:
            // 24-hour 12 gives 1 - 12/23 ≈ 0.478; 12-hour 12 gives row 11 and 1 - 11/11 = 0.
            bool isHour12 = CurrentFormat == Format._12HourSystem;
            int totalCount = isHour12 ? 12 : 24;
            if (isHour12 && hour > 0) hour--;
            if (hour < 0) hour = 0;
            _hourScrollRect.ScrollToValue(1 - (hour * 1f) / (totalCount - 1f));
            // The highlighted row is taken from the stored hour, not from the argument.
            _hourButtonGroup.NotifyButtonClick(Format._24HourSystem == _timeData.Format ? Time.Hour : Time.Hour - 1);
        }

        /// <summary>
        /// 分钟列表上的时间点选中
        /// </summary>
        private void OnMinuteBtnClick(GameObject go)
        {
            string txt = go.GetComponentInChildren<Text>().text;
            int minute = int.Parse(txt);

            // Each click writes one field and raises one change callback, which refreshes the text
            // when the field is unfocused.
            _timeData.Minute = minute;

            MinuteScrollTo(minute);
        }

        /// <summary>
        /// 滚动到分钟
        /// </summary>
        /// <param name="minute"></param>
        private void MinuteScrollTo(int minute)
        {
            // Row i of 60 maps to 1 - i/59: minute 0 is at the top (1), 59 at the bottom (0), and
            // 30 at about 0.492.
            _minuteScrollRect.ScrollToValue(1 - ((minute * 1.0f) / 59.0f));
            _minuteButtonGroup.NotifyButtonClick(minute);
        }

        /// <summary>
        /// 秒钟列表上的时间点选中
        /// </summary>
        /// <param name="go"></param>
        private void OnSecondBtnClick(GameObject go)
        {
            string txt = go.GetComponentInChildren<Text>().text;
            int second = int.Parse(txt);

            _timeData.Second = second;

            SecondScrollTo(second);
            
        }

        /// <summary>
        /// 滚动到秒
        /// </summary>
        /// <param name="second"></param>
        private void SecondScrollTo(int second)
        {
            _secondScrollRect.ScrollToValue(1 - ((second * 1.0f) / 59.0f));
            _secondButtonGroup.NotifyButtonClick(second);
        }

        /// <summary>
        /// Applies typed text field by field. Empty text is skipped, and unfocused changes come
        /// from the picker's own text writes, so they are skipped to keep them from feeding back.
        /// </summary>
        private void OnInputValueChanged(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            if (!InputField.isFocused) return;

            // Parsed with the current format; a part that is missing or not valid comes back as -1
            // and leaves that field unchanged.
            TimeData time = TextParseTimeData.Parse(_timeData.Format, text);
            // Only changed fields are written, so each write raises one change callback and
            // scrolls one column; OnTimeDataChanged keeps the typed text because the field has
            // focus.
            if (time.Hour != -1 && time.Hour != _timeData.Hour)
            {
                _timeData.Hour = time.Hour;
                HourScrollTo(_timeData.Hour);
            }
            if (time.Minute != -1 && time.Minute != _timeData.Minute)
            {
                _timeData.Minute = time.Minute;
                MinuteScrollTo(_timeData.Minute);
            }
            // Typed seconds are ignored while the style hides the seconds column.
            if (Style.HourMinuteSecond == CurrentStyle &&
                time.Second != -1 && time.Second != _timeData.Second)
            {
                _timeData.Second = time.Second;
                SecondScrollTo(_timeData.Second);
            }
            // The AM or PM typed with an hour goes through the toggles, whose AM handler sets IsAm.
            if (Format._12HourSystem == _timeData.Format && time.Hour != -1)
            {
                AmToggle.isOn = time.IsAm;
                PmToggle.isOn = !time.IsAm;
            }

        }

        private void OnCleanTimeData()
        {
            // Sets every field to -1 and raises the change callback; the columns are not scrolled.
            _timeData.IsEmpty = true;
        }

        private void OnAmToggle(bool isOn)
        {
            OnToggleChange(AmToggle, isOn);
            // The label is recolored first, then IsAm follows the AM toggle; its setter raises the
            // change callback only on a real change.
            _timeData.IsAm = isOn;
        }

        private void OnPmToggle(bool isOn)
        {
            OnToggleChange(PmToggle, isOn);
        }

        private void OnToggleChange(Toggle toggle, bool isOn)
        {
            // Both lookups include inactive children. The label takes the highlight color when on
            // and the normal color when off, from the TextSelectableColor under the toggle.
            var select = toggle.GetComponentInChildren<TextSelectableColor>(true);
            var text = toggle.GetComponentInChildren<Text>(true);

            text.color = isOn ? select.ColorBlock.HightLightColor : select.ColorBlock.NormalColor;
        }

        /// <summary>
        /// 按钮组
        /// </summary>
        internal class ButtonGroup
        {
            /// <summary>
            /// Parent of the rows; each row is tinted by recoloring its button's target graphic,
            /// cast to Image.
            /// </summary>
            private readonly Transform _root;

            private readonly Color _focusColor;
            private readonly Color _defaultColor;

            private Button[] _buttonGroup;

            internal ButtonGroup(Transform root)
            {
                _root = root;
                // Selected rows get a light grey (238, 238, 238) and all others white.
                _focusColor = new Color32(238, 238, 238, 255);
                _defaultColor = Color.white;
            }

            /// <summary>
            /// 手动直接读取内容中的组件Button引用
            /// </summary>
            internal void CollectButtons()
            {
                // Takes a snapshot of the buttons, so it must run after rows are created or
                // replaced; rows under the closed panel count too.
                _buttonGroup = _root.GetComponentsInChildren<Button>(true);
            }

            /// <summary>
            /// 启用选中按钮的状态
            /// </summary>
            internal void NotifyButtonClick(GameObject go)
            {
                // Tints the button whose object is go and resets all the others to white.
                foreach (Button buttion in _buttonGroup)
                {
                    if(buttion.gameObject == go)
                        (buttion.targetGraphic as Image).color = _focusColor;
                    else 
                        (buttion.targetGraphic as Image).color = _defaultColor;
                }
            }

            /// <summary>
            /// 启用选中按钮的状态
            /// </summary>
            /// <param name="index"></param>
            internal void NotifyButtonClick(int index)
            {
                // The index is the button's position in the snapshot from CollectButtons, which
                // follows the rows' child order; an index outside the range, such as -1, leaves
                // every row white.
                for (int i = 0; i < _buttonGroup.Length; i++)
                    (_buttonGroup[i].targetGraphic as Image).color = (i == index) ? _focusColor : _defaultColor;
            }

            /// <summary>
            /// 关闭按钮的状态
            /// </summary>
            internal void SetAllButtonOff()
            {
                // Resets every row to white.
                foreach (var buttion in _buttonGroup)
                {
                    (buttion.targetGraphic as Image).color = _defaultColor;
                }
            }
        }

        /// <summary>
        /// 鼠标滚动组件
        /// </summary>
        internal class TimeScrollRect
        {
            private readonly ScrollViewExtend _scrollViewExtend;
            private readonly ScrollRect _scrollRect;
            /// <summary>
            /// The running scroll animation, kept so that a new scroll or Dispose can stop it.
            /// </summary>
            private Task _coroutine;

            public RectTransform Content { get; private set; }

            public TimeScrollRect(ScrollViewExtend scrollViewExtend)
            {
                // A missing view leaves every field null and adds no listener.
                if(!scrollViewExtend) return;
                _scrollViewExtend = scrollViewExtend;
                _scrollRect = scrollViewExtend.GetComponent<ScrollRect>();
                Content = (_scrollRect.transform.Find("Viewport/Content") as RectTransform);

                //监听点击事件
                var listener = _scrollRect.gameObject.AddComponent<PointerEventListener>();
                // Hovering shows the vertical scrollbar and leaving hides it, matching the hidden
                // default set in ScrollViewDefaultSetting.
                listener.PointerEnterEvent.AddListener((eventData) => OnEnterScrollView());
                listener.PointerExitEvent.AddListener((eventData) => OnExitScrollView());
            }

            public void ScrollToValue(float toValue)
            {
                // Stopping the previous animation first keeps two animations from pulling the same
                // position toward different targets.
                if (_coroutine != null)
                    _coroutine.Stop();

                _coroutine = Task.CreateTask(ScrollTo(toValue), false);
                _coroutine.Start();
            }

            public void Dispose()
            {
                if (_coroutine != null)
                    _coroutine.Stop();
            }

            /// <summary>
            /// Eases toward the target by closing a fraction deltaTime * 10 of the remaining gap
            /// each frame, about a sixth at 60 frames per second. It starts from the current
            /// position, and the loop ends if the scroll rect is destroyed.
            /// </summary>
            private IEnumerator ScrollTo(float toValue)
            {
                float value = _scrollRect.verticalNormalizedPosition;
                while (_scrollRect)
                {
                    value = Mathf.Lerp(value, toValue, UnityEngine.Time.deltaTime * 10);
                    _scrollRect.verticalNormalizedPosition = value;

                    yield return null;
                    // Once within 0.001 of the target it snaps exactly onto it and stops; the
                    // second destroyed check covers the frame spent waiting at the yield.
                    if (Math.Abs(value - toValue) <= 0.001F)
                    {
                        if (!_scrollRect)
                        {
                            break;
                        }
                        _scrollRect.verticalNormalizedPosition = toValue;
                        break;
                    }
                }
            }

            private void OnEnterScrollView()
            {
                _scrollViewExtend.VerticalVisibleType = VerticalVisibleType.Show;
            }

            private void OnExitScrollView()
            {
                _scrollViewExtend.VerticalVisibleType = VerticalVisibleType.Hide;
            }
        }

        /// <summary>
        /// 时间数据
        /// </summary>
        [Serializable]
        public class TimeData
        {
            /// <summary>
            /// 时间改变的回调
            /// </summary>
            [NonSerialized]
            public Action<TimeData> TimeChangedAction;
 
            /// <summary>
            /// Suffixes written by ToString and searched for by the parser, where the match is
            /// case-sensitive.
            /// </summary>
            public const string Am = "AM";
            public const string Pm = "PM";

            /// <summary>
            /// -1 marks a field with no value.
            /// </summary>
            private int _hour;
            private int _minute;
            private int _second;

            private Style _style;
            private Format _format;

            /// <summary>
            /// _empty marks a time with no value; ToString prints nothing for it.
            /// </summary>
            private bool _empty;
            private bool _isAm;

            public TimeData() 
            { 
                _hour = _minute = _second = -1;
                _style = Style.HourMinuteSecond;
                _format = Format._24HourSystem;

                // IsAm starts true, so a time without PM reads as AM.
                _empty = _isAm = true;
            }

            public int Hour 
            { 
                get { return _hour; }
                set
                {
                    if (_hour == value) return;

                    //24小时制的00转换成12小时制的12
                    if (_format == Format._12HourSystem && value == 0)
                        value = 12;

                    // No range check is made: values are stored as given, and the parser uses -1
                    // to mark an hour it could not read.
                    _hour = value;
                    // The first value set on an empty time fills the other fields with 0 so it
                    // prints as a full time. Example: Minute = 5 on an empty time gives 00:05:00,
                    // or 12:05:00 AM in the 12-hour format.
                    if (_empty) _minute = _second = 0;
                    _empty = false;
                    OnTimeChanged();
                }
            }

            public int Minute 
            { 
                get { return _minute; }
                set
                {
                    if (_minute == value) return;
                    _minute = value;
                    if (_empty) _hour = _second = 0;
                    // Hour 00 is 12 in the 12-hour format, as in Hour.
                    if (_empty && _format == Format._12HourSystem) _hour = 12;
                    _empty = false;
                    OnTimeChanged();
                }
            }

            public int Second 
            {
                get { return _second; }
                set
                {
                    if (_second == value) return;

                    //设定值
                    _second = (Style.HourMinuteSecond == _style) ? value : 0;

                    if (_empty) _hour = _minute = 0;
                    if (_empty && _format == Format._12HourSystem) _hour = 12;
                    _empty = false;
                    OnTimeChanged();
                }
            }

            public Style Style 
            {
                get { return _style; }
                set
                {
                    //仍然保持一样，直接返回
                    if (_style == value) return;

                    // Raises no change callback, so the picker rewrites its own text in SetStyle.
                    _style = value;

                    //改变为HourMinute样式时，修改Second值为0
                    if (!_empty && _style == Style.HourMinute)
                        _second = 0;
                }
            }

            public Format Format
            {
                get { return _format; }
                set
                {
                    if (_format == value) return;
                    _format = value;
                    //转变成12小时制样式时，判断小时是否大于12
                    if (!_empty && _format == Format._12HourSystem)
                    {
                        // 13..23 become 1..11 PM and 0 becomes 12 AM.
                        _isAm = _hour < 12;
                        // 12 stays 12 and, not being below 12, counts as PM.
                        if (_hour > 12)
                            _hour -= 12;
                        else if (_hour == 0)
                            _hour = 12;
                    }
                    // Back to 24-hour: 1..11 PM become 13..23 and 12 AM becomes 0.
                    else if (!_empty)
                    {
                        // 12 PM stays 12.
                        if (!_isAm && _hour < 12)
                            _hour += 12;
                        else if (_isAm && _hour == 12)
                            _hour = 0;
                    }
                    // Raised even for an empty time, so the picker rewrites its text on every
                    // format change.
                    OnTimeChanged();
                }
            }

            public bool IsAm 
            {
                get { return _isAm; }
                set
                {
                    // Only a real change raises the callback, which keeps toggle writes of an
                    // unchanged value quiet.
                    if (_isAm == value) return;
                    _isAm = value;
                    OnTimeChanged();
                }
            }

            public bool IsEmpty 
            {
                get { return _empty; }
                set
                {
                    // Either direction clears all three fields to -1 before the flag changes.
                    if (_empty == value) return;
                    _hour = -1;
                    _minute = -1;
                    _second = -1;
                    _empty = value;
                    OnTimeChanged();
                }
            }

            public void OnTimeChanged()
            {
                TimeChangedAction?.Invoke(this);
            }

            /// <summary>
            /// An empty time gives an empty string. Otherwise all three fields are printed in
            /// either style: hour 9, minute 5, second 0 as PM in the 12-hour format prints 09:05:00
            /// PM.
            /// </summary>
            public override string ToString()
            {
                string str = string.Empty;
                if (IsEmpty)
                    return str;

                str = string.Format("{0:D2}:{1:D2}:{2:D2}", Hour, Minute, Second);
                if (Format == Format._12HourSystem)
                {
                    str += " ";
                    str += IsAm ? Am : Pm;
                }

                return str;
            }
        }

        /// <summary>
        /// 样式
        /// </summary>
        public enum Style
        {
            /// <summary>
            /// First member, so it is the default value of a Style field.
            /// </summary>
            HourMinuteSecond,
            HourMinute
        }

        /// <summary>
        /// 格式
        /// </summary>
        public enum Format
        {
            /// <summary>
            /// First member, so it is the default value of a Format field.
            /// </summary>
            _24HourSystem,
            _12HourSystem
        }

        /// <summary>
        /// 时间选择事件
        /// </summary>
        public class TimePickerEvent : UnityEvent<TimeData> {}

        /// <summary>
        /// 时间修改事件
        /// </summary>
        public class TimeChangedEvent : UnityEvent<TimeData> {}
    }
    
    /// <summary>
    /// 字符串的解析
    /// </summary>
    public static partial class TextParseTimeData
    {
        /// <summary>
        /// Builds a new TimeData rather than touching the picker's; the caller treats any field
        /// that is -1 as not given.
        /// </summary>
        public static TimePicker.TimeData Parse(TimePicker.Format format, string text)
        {
            TimePicker.TimeData time = new TimePicker.TimeData();
            // The format is set first so the Hour setter turns 0 into 12 in the 12-hour format; on
            // an empty time this does no hour conversion.
            time.Format = format;

            //截取AM或PM字符
            time.IsAm = ParseAmOrPm(text);
            // Every AM and PM is removed and the rest is trimmed: "07:30 PM" becomes "07:30".
            if (text.Contains(TimePicker.TimeData.Am)) text = text.Replace(TimePicker.TimeData.Am, string.Empty);
            if (text.Contains(TimePicker.TimeData.Pm)) text = text.Replace(TimePicker.TimeData.Pm, string.Empty);
            text = text.Trim();

            // Splitting on ':' gives the hour, minute and second parts in order; any parts after
            // the third are not read.
            string[] components = text.Split(':');

            if (components.Length == 0) return time;
            
            // All parts are parsed first and the valid ones set; the first value set on an empty time
            // fills the other parts with 0, so a given part that is not valid is then set to -1.
            int hour = ParseHour(format, TimeStringHandler(components[0]));
            // A part past the end of the input is -1, so "07" alone, if the hour reads as 7, gives
            // hour 7 with minute and second left at the 0 the Hour setter fills in.
            int minute = components.Length > 1 ? ParseMinuteOrSecond(TimeStringHandler(components[1])) : -1;
            int second = components.Length > 2 ? ParseMinuteOrSecond(TimeStringHandler(components[2])) : -1;
            if (hour != -1) time.Hour = hour;
            if (minute != -1) time.Minute = minute;
            if (second != -1) time.Second = second;
            // Example: "xx:30" with an unreadable hour: Minute = 30 fills the hour with 0 (12 in
            // the 12-hour format), then the hour is set back to -1 so the caller leaves its own
            // hour alone.
            if (hour == -1) time.Hour = -1;
            if (components.Length > 1 && minute == -1) time.Minute = -1;
            if (components.Length > 2 && second == -1) time.Second = -1;

            return time;
        }

        private static string TimeStringHandler(string text)
        {
            // Keeps at most the first two characters: "123" becomes "12" and "7" stays "7".
            return text.Length > 2 ? text.Substring(0, 2) : text;
        }

        /// <summary>
        /// Any "PM" in the text makes it PM, otherwise AM, including for null or empty text; a
        /// lowercase "pm" counts as AM because Contains is case-sensitive.
        /// </summary>
        public static bool ParseAmOrPm(string text)
        {
            bool isAm = true;
            if (string.IsNullOrEmpty(text)) return isAm;
            if (text.Contains(TimePicker.TimeData.Pm)) isAm = false;
            return isAm;
        }

        private static bool ValidValue(int value, int min, int max)
        {
            // Inclusive at both ends, so a range of 0 to 59 accepts both 0 and 59.
            return (value >= min && value <= max);
        }
    }
}
