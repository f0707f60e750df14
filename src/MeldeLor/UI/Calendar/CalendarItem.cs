/*
 * Wraps one date toggle of the grid: it keeps the date shown, resizes the cell and adds a
 * secondary text line and a flag label depending on Calendar.Style, and swaps colours as the
 * toggle turns on or off. The constructor takes over the toggle's value-changed event. Setting
 * Style lays out the cell and creates the extra labels on demand, and SetDay then fills them from
 * the WithTextSetting. Turning the toggle on reports the date through OnSelectedDateTime. Both the
 * toggle callback and redraws recolour through SetColours.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI.Calendar
{
    public class CalendarItem
    {
        /// <summary>
        /// Setting the style lays out the cell at once, even when the value is unchanged.
        /// </summary>
        public Calendar.Style Style
        {
            get { return _style; }
            set
            {
                _style = value;
                SetStyle(_style);
            }
        }

        public Calendar.SelectedDateTimeEvent OnSelectedDateTime { get; set; }

        public RectTransform RectTransform { get; private set; }

        public DateTime DateTime { get; private set; }

        public Toggle DayUi { get; private set; }

        public Text Label { get; private set; }

        private WithTextSetting _textSetting;
        private Text _text;
        /// <summary>
        /// Both stay null until a Lunar or WithFlag style first needs them, and are only hidden
        /// afterwards.
        /// </summary>
        private Text _flag;

        private Calendar.Style _style;

        /// <summary>
        /// Captured at construction so a day that is switched off can return to these colours.
        /// </summary>
        private readonly ColorBlock _normalColorBlock;
        private readonly ColorBlock _isOnColorBlock;
        private readonly Color _labelColor;
        private readonly Color _textColor;
        /// <summary>
        /// Last flag colour set by SetFlag, restored when the day is switched off.
        /// </summary>
        private Color _flagColor;

        public CalendarItem(Toggle toggle)
        {
            DayUi = toggle;
            RectTransform = toggle.transform as RectTransform;
            Label = toggle.transform.Find("Label").GetComponent<Text>();

            // Clears earlier runtime listeners, so wrapping the same toggle again doesn't run two
            // handlers.
            DayUi.onValueChanged.RemoveAllListeners();
            DayUi.onValueChanged.AddListener(OnValueChanged);

            _normalColorBlock = toggle.GetComponent<TextSelectableColor>().ColorBlock;
            // Every state turns white while the day is selected.
            _isOnColorBlock = new ColorBlock { NormalColor = Color.white, DisableColor = Color.white, HightLightColor = Color.white, PressColor = Color.white };

            _labelColor = Label.color;
            _textColor = new Color32(153, 153, 153, 255);
        }

        public void SetTextSetting(WithTextSetting setting)
        {
            _textSetting = setting;
        }

        public void SetDay(DateTime dateTime)
        {
            DateTime = dateTime;

            Label.text = DateTime.Day.ToString();

            if (_textSetting != null)
            {
                // For any style but Solar, _text must already exist, which setting Style does
                // through CreateText.
                if (_style != Calendar.Style.Solar)
                    _text.text = _textSetting.GetText(dateTime);
                if (_style == Calendar.Style.WithFlag)
                {
                    var info = _textSetting.GetFlag(dateTime);
                    SetFlag(info);
                }
            }

            // Recolours for the new date without raising the selection event.
            SetColours(DayUi.isOn);
        }

        public void Release()
        {
            // Drops the selection callback, so a released item no longer reports dates.
            OnSelectedDateTime = null;
        }

        private void SetStyle(Calendar.Style style)
        {
            switch (style)
            {
                case Calendar.Style.Solar:
                    // Solar cells keep the 24 by 24 grid size, with the day number filling the
                    // cell.
                    RectTransform.sizeDelta = new Vector2(24, 24);
                    Label.rectTransform.offsetMin = new Vector2(0, 0);
                    Label.rectTransform.offsetMax = new Vector2(0, 0);
                    Label.rectTransform.sizeDelta = new Vector2(0, 0);

                    if (_text) _text.gameObject.SetActive(false);
                    if (_flag) _flag.gameObject.SetActive(false);
                    break;
                case Calendar.Style.Lunar:
                case Calendar.Style.WithFlag:
                    // Cells grow to 45 by 45, and offsets of 4 on both label edges lift the day
                    // number to make room for the text strip at the bottom.
                    RectTransform.sizeDelta = new Vector2(45, 45);
                    Label.rectTransform.offsetMin = new Vector2(0, 4);
                    Label.rectTransform.offsetMax = new Vector2(0, 4);
                    Label.rectTransform.sizeDelta = new Vector2(0, 0);

                    if (!_text)
                        _text = CreateText();
                    _text.gameObject.SetActive(true);
                    // This branch calls _textSetting without a null check, so SetTextSetting must
                    // come before choosing Lunar or WithFlag.
                    _text.text = _textSetting.GetText(DateTime);

                    if (style == Calendar.Style.WithFlag)
                    {
                        if (!_flag)
                            _flag = CreateFlag();
                        var info = _textSetting.GetFlag(DateTime);
                        SetFlag(info);
                    }
                    else if (_flag)
                        _flag.gameObject.SetActive(false);
                    break;
            }

            SetColours(DayUi.isOn);
        }

        private Text CreateText()
        {
            var obj = new UguiTextCreator().Create();
            Utility.SetParentAndAlign(obj, RectTransform.gameObject);
            obj.name = "Text";

            var rect = obj.GetComponent<RectTransform>();
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = new Vector2(1, 0);
            rect.pivot = new Vector2(0.5f, 0);
            rect.offsetMin = Vector2.zero;
            // A strip along the bottom edge, 22.5 pixels tall: half of a 45 pixel cell.
            rect.offsetMax = new Vector2(0, 22.5f);
            rect.sizeDelta = new Vector2(0, 22.5f);

            var label = obj.GetComponent<Text>();
            label.alignment = TextAnchor.MiddleCenter;
            label.fontSize = 12;
            label.color = new Color32(153, 153, 153, 255);
            label.raycastTarget = false;

            return label;
        }

        private Text CreateFlag()
        {
            var obj = new UguiTextCreator().Create();
            Utility.SetParentAndAlign(obj, RectTransform.gameObject);
            obj.name = "Flag";

            var rect = obj.GetComponent<RectTransform>();
            rect.anchorMin = new Vector2(0, 1);
            rect.anchorMax = new Vector2(0, 1);
            rect.pivot = new Vector2(0, 1);
            // An 18 by 18 label 2 pixels in from the top-left corner.
            rect.anchoredPosition = new Vector2(2, -2);
            rect.sizeDelta = new Vector2(18, 18);

            var label = obj.GetComponent<Text>();
            label.alignment = TextAnchor.UpperLeft;
            label.fontSize = 12;
            label.raycastTarget = false;
            return label;
        }

        private void SetFlag(DateInfo info)
        {
            // Does nothing until CreateFlag has run.
            if (!_flag) return;
            // The flag shows only for a non-empty name; a null info clears the text but keeps the
            // previous _flagColor.
            _flag.gameObject.SetActive(!string.IsNullOrEmpty(info?.Name));
            if (info != null)
            {
                _flag.text = info.Name;
                _flag.color = info.Color;
                _flagColor = info.Color;
            }
            else
            {
                _flag.text = string.Empty;
            }
        }

        private void OnValueChanged(bool isOn)
        {
            // Non-interactable days neither recolour nor report a selection.
            if (!DayUi.IsInteractable()) return;

            SetColours(isOn);

            // Only switching on reports a date; the off event a ToggleGroup sends to the
            // previously selected day just resets its colours.
            if (isOn)
                OnSelectedDateTime?.Invoke(new Calendar.CalendarDateTime(DateTime.Year, DateTime.Month, DateTime.Day));
        }

        /// <summary>
        /// The colours of the selected or unselected day, without the selection event, so a
        /// redraw raises none.
        /// </summary>
        private void SetColours(bool isOn)
        {
            // Non-interactable days keep whatever colours they last had.
            if (!DayUi.IsInteractable()) return;

            var textSelectableColor = RectTransform.GetComponent<TextSelectableColor>();
            textSelectableColor.ColorBlock = isOn ? _isOnColorBlock : _normalColorBlock;

            Label.color = isOn ? Color.white : _labelColor;
            if (_text)
                _text.color = isOn ? Color.white : _textColor;
            // A flag with no text is left alone.
            if (_style == Calendar.Style.WithFlag && _flag && !string.IsNullOrEmpty(_flag.text))
                _flag.color = isOn ? Color.white : _flagColor;
        }
    }
}
