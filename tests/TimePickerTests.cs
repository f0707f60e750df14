/*
 * Drives a time picker, built by its creator under a canvas, through simulated clicks, typed text
 * and stepped frames, and checks its lists, its input text, its formats, its panel, its scrolling
 * and its text parser. xUnit builds a new instance for each fact, so the constructor resets the
 * engine and creates a fresh canvas and picker every time. It also caches each list's Content in
 * _rows: index 0 holds hours, 1 minutes and 2 seconds. Most facts first run one frame so the lists
 * are filled before a row is clicked. ClickOn sends every click, so a press, a click and a release
 * all reach the picker, as they do from a player.
 */
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Format = MeldeLor.UI.TimePicker.Format;

namespace MeldeLor.Tests
{
    public class TimePickerTests
    {
        /// <summary>
        /// Clicking this root's own transform counts as a click outside the picker, and that closes
        /// the open panel in several facts.
        /// </summary>
        private readonly GameObject _canvas;
        private readonly TimePicker _picker;
        // The Content of the hour, minute and second lists, which hold the rows.
        private readonly Transform[] _rows = new Transform[3];

        public TimePickerTests()
        {
            Engine.Reset();
            _canvas = new GameObject("Canvas");
            // Gives the canvas a raycaster before the picker is built under it, for the pointer
            // clicks the facts send.
            _canvas.AddComponent<GraphicRaycaster>();
            var root = new TimePickerCreator().Create(_canvas);
            // Moves the picker away from the canvas centre, which is where ClickOn places the
            // pointer when it clicks the canvas itself.
            root.GetComponent<RectTransform>().anchoredPosition = new Vector2(-500f, 300f);
            _picker = root.GetComponent<TimePicker>();
            // The order of this array fixes the meaning of the _rows indices used by every fact.
            var views = new[] { _picker.HourView, _picker.MinuteView, _picker.SecondView };
            for (int i = 0; i < 3; i++)
                _rows[i] = views[i].transform.Find("Viewport/Content");
        }

        // A left click as the player sends it: the press moves the selection, the click reaches go,
        // and the release is seen by the next frame's Update.
        private static void ClickOn(Component target)
        {
            var go = target.gameObject;
            Pointer.Click(go);
            // The pointer is left at the target's centre, so the release that the next Update
            // reads happens over the same object.
            Engine.SetMousePosition(Pointer.CenterOf(go));
            Engine.ReleaseMouse(0);
            Engine.RunFrames(1);
        }

        [Fact]
        public void StartFillsTheListsAndHidesThePanel()
        {
            // One frame lets Start fill the lists; row i of each list shows i as two digits.
            Engine.RunFrames(1);
            var hours = _rows[0] as RectTransform;
            Assert.Equal(24, hours.childCount);
            Assert.Equal("23", hours.GetChild(23).GetComponentInChildren<Text>(true).text);
            Assert.Equal(60, _rows[1].childCount);
            Assert.Equal("59", _rows[2].GetChild(59).GetComponentInChildren<Text>(true).text);
            // 40 high rows in a 200 high view: 200/40-1 = 4 rows of padding.
            Assert.Equal(40f * 28, hours.rect.height);
            // Both the picker panel and the extend panel start hidden until the input field is
            // clicked.
            Assert.False(_picker.PickerPanel.gameObject.activeSelf);
            Assert.False(_picker.ExtendPanel.gameObject.activeSelf);

            // The toggles under the closed panel follow a PM time.
            _picker.Time.Hour = 13;
            // Switching the format rebuilds the hour list with 12 rows labelled 01 to 12, shows
            // the extend panel and sets the toggles from the current hour.
            _picker.CurrentFormat = Format._12HourSystem;
            Assert.True(_picker.PmToggle.isOn && !_picker.AmToggle.isOn);
            Assert.Equal(12, hours.childCount);
            Assert.Equal("01", hours.GetChild(0).GetComponentInChildren<Text>(true).text);
            Assert.Equal("12", hours.GetChild(11).GetComponentInChildren<Text>(true).text);
            // 16 rows are the 12 hour rows plus the same 4 rows of padding.
            Assert.Equal(40f * 16, hours.rect.height);
            Assert.True(_picker.ExtendPanel.gameObject.activeSelf);
            // The round trip through the 12-hour format leaves the stored hour at 13.
            _picker.CurrentFormat = Format._24HourSystem;
            Assert.Equal(13, _picker.Time.Hour);
        }

        [Fact]
        public void RowClicksSetTheTimeAndItsTextAndTheCleanButtonEmptiesIt()
        {
            Engine.RunFrames(1);
            int changes = 0;
            _picker.OnTimeChanged.AddListener(t => changes++);
            // Opens the panel so the list rows can be clicked.
            ClickOn(_picker.InputField);
            // Row 13 of the 24-row hour list is hour 13; the unset minute and second show as 00,
            // and OnTimeChanged fires once.
            ClickOn(_rows[0].GetChild(13));
            Assert.Equal(13, _picker.Time.Hour);
            Assert.Equal("13:00:00", _picker.InputField.text);
            Assert.Equal(1, changes);
            // In the minute and second lists the row index equals the value, so rows 30 and 45
            // give 30 and 45.
            ClickOn(_rows[1].GetChild(30));
            ClickOn(_rows[2].GetChild(45));
            Assert.Equal("13:30:45", _picker.InputField.text);

            // 13:30 is 01:30 PM, and 12 AM is 00 again in the 24-hour format.
            _picker.CurrentFormat = Format._12HourSystem;
            // 13 minus 12 gives 01, and the PM toggle turns on to match.
            Assert.Equal("01:30:45 PM", _picker.InputField.text);
            Assert.True(_picker.PmToggle.isOn);
            // With AM chosen, row 11 of the 12-row list is "12", so 12:30:45 AM is stored as hour
            // 0.
            ClickOn(_picker.AmToggle);
            ClickOn(_rows[0].GetChild(11));
            Assert.Equal("12:30:45 AM", _picker.InputField.text);
            _picker.CurrentFormat = Format._24HourSystem;
            Assert.Equal("00:30:45", _picker.InputField.text);

            // The clean button empties the time.
            TimePicker.TimeData changed = null;
            // This listener keeps the last TimeData passed to OnTimeChanged.
            _picker.OnTimeChanged.AddListener(t => changed = t);
            // The clean button sets the hour to -1, which marks the time empty, and clears the
            // text.
            ClickOn(_picker.CleanButton);
            Assert.True(changed.IsEmpty);
            Assert.Equal(-1, _picker.Time.Hour);
            Assert.Equal("", _picker.InputField.text);

            // A minute picked first on an empty 12-hour time is at 12 AM.
            _picker.CurrentFormat = Format._12HourSystem;
            // The empty hour is taken as 12 AM, hour 0, and the unset second as 00.
            ClickOn(_rows[1].GetChild(5));
            Assert.Equal("12:05:00 AM", _picker.InputField.text);
        }

        [Fact]
        public void TypedTextIsParsedAndBadTextRefused()
        {
            Engine.RunFrames(1);
            ClickOn(_picker.InputField);
            // Text typed while the panel is open is parsed into Time at once.
            _picker.InputField.text = "08:15:30";
            Assert.Equal("08:15:30", _picker.Time.ToString());
            // "25:61:30" keeps 8 and 15 because 25 and 61 are out of range, and its 30 matches the
            // stored second; "ab" has no part in range at all.
            foreach (var bad in new[] { "25:61:30", "ab" })
            {
                _picker.InputField.text = bad;
                Assert.Equal("08:15:30", _picker.Time.ToString());
            }

            // Closing writes the time back; text set from code is not parsed.
            ClickOn(_canvas.transform);
            Assert.Equal("08:15:30", _picker.InputField.text);
            // The panel is closed here, so the new text leaves the hour at 8.
            _picker.InputField.text = "10:00:00";
            Assert.Equal(8, _picker.Time.Hour);

            // A part out of range keeps its value.
            ClickOn(_picker.InputField);
            // 10 and 20 are taken, while 75 is out of range, so the second stays 30.
            _picker.InputField.text = "10:20:75";
            Assert.Equal("10:20:30", _picker.Time.ToString());

            // In the 12-hour format the typed marker is taken too.
            _picker.CurrentFormat = Format._12HourSystem;
            _picker.InputField.text = "03:15:00 PM";
            // ToString follows the 12-hour format and appends the marker that was parsed.
            Assert.Equal("03:15:00 PM", _picker.Time.ToString());
            Assert.True(_picker.PmToggle.isOn && !_picker.AmToggle.isOn);
        }

        [Fact]
        public void AClickOverThePickerOpensThePanelAndOneElsewhereClosesIt()
        {
            Engine.RunFrames(1);
            TimePicker.TimeData picked = null;
            _picker.OnTimePicked.AddListener(t => picked = t);
            // Opening the panel shows the clean button in place of the icon.
            ClickOn(_picker.InputField);
            Assert.True(_picker.PickerPanel.gameObject.activeSelf);
            Assert.True(_picker.CleanButton.gameObject.activeSelf);
            Assert.False(_picker.Icon.gameObject.activeSelf);
            // Picking a row keeps the panel open and does not raise OnTimePicked.
            ClickOn(_rows[1].GetChild(5));
            Assert.True(_picker.PickerPanel.gameObject.activeSelf);
            Assert.Null(picked);

            // A click outside closes the panel, swaps the icon back and raises OnTimePicked with
            // minute 5, hour 00 and second 00.
            ClickOn(_canvas.transform);
            Assert.False(_picker.PickerPanel.gameObject.activeSelf);
            Assert.False(_picker.CleanButton.gameObject.activeSelf);
            Assert.True(_picker.Icon.gameObject.activeSelf);
            Assert.Equal("00:05:00", picked.ToString());
        }

        [Fact]
        public void ListsScrollToThePickedValuesOverFramesUntilThePickerIsGone()
        {
            Engine.RunFrames(1);
            ClickOn(_picker.InputField);
            var hours = _picker.HourView.GetComponent<ScrollRect>();
            var minutes = _picker.MinuteView.GetComponent<ScrollRect>();
            // The list glides toward the picked row, so right after the click it is still between
            // the top (1) and the target.
            ClickOn(_rows[0].GetChild(13));
            Assert.InRange(hours.verticalNormalizedPosition, 0.5f, 0.99f);
            // After 60 frames it rests on row 13 of 23 steps from the top: 1 - 13/23 ≈ 0.435,
            // checked to 3 places.
            Engine.RunFrames(60);
            Assert.Equal(1f - 13f / 23f, hours.verticalNormalizedPosition, 3);

            // The list's scrollbar shows only while the pointer is over the list.
            var bar = _picker.MinuteView.transform.Find("Scrollbar Vertical").gameObject;
            Pointer.Enter(_picker.MinuteView.gameObject);
            Assert.True(bar.activeSelf);
            Pointer.Exit(_picker.MinuteView.gameObject);
            Assert.False(bar.activeSelf);

            ClickOn(_rows[1].GetChild(59));
            float position = minutes.verticalNormalizedPosition;
            // The glide is driven by the TimePicker component; once it is destroyed, five more
            // frames leave the minute list where it was.
            UnityEngine.Object.DestroyImmediate(_picker);
            Engine.RunFrames(5);
            Assert.Equal(position, minutes.verticalNormalizedPosition);
        }

        [Fact]
        public void HourMinuteStyleHidesTheSeconds()
        {
            Engine.RunFrames(1);
            ClickOn(_picker.InputField);
            // Only the second is picked, so hour and minute are 00.
            ClickOn(_rows[2].GetChild(45));
            // This style hides the second list, narrows the panel from 180 to 120 and resets the
            // shown second to 00.
            _picker.CurrentStyle = TimePicker.Style.HourMinute;
            Assert.False(_picker.SecondView.gameObject.activeSelf);
            Assert.Equal(120f, _picker.PickerPanel.rectTransform.sizeDelta.x);
            Assert.Equal("00:00:00", _picker.InputField.text);
            ClickOn(_picker.InputField);
            // In this style a typed second is dropped: 14:20:10 is stored as 14:20:00.
            _picker.InputField.text = "14:20:10";
            Assert.Equal("14:20:00", _picker.Time.ToString());

            _picker.CurrentStyle = TimePicker.Style.HourMinuteSecond;
            Assert.True(_picker.SecondView.gameObject.activeSelf);
            Assert.Equal(180f, _picker.PickerPanel.rectTransform.sizeDelta.x);
        }

        [Fact]
        public void ATimeSetBeforeStartIsShownOnceStarted()
        {
            // A time set before the first frame still writes its text at once.
            var time = new TimePicker.TimeData();
            time.Hour = 7;
            _picker.Time = time;
            Assert.Equal("07:00:00", _picker.InputField.text);
            // After Start, the row for hour 7 gets the (238, 238, 238) tint and the next row stays
            // white.
            Engine.RunFrames(1);
            Assert.Equal((Color)new Color32(238, 238, 238, 255), _rows[0].GetChild(7).GetComponent<Image>().color);
            Assert.Equal(Color.white, _rows[0].GetChild(8).GetComponent<Image>().color);
        }

        [Fact]
        public void TheParserTakesOnlyPartsInRange()
        {
            // Hours 0 to 23, or 1 to 12 in the 12-hour format; minutes and seconds 0 to 59. A part
            // out of range stays -1 although the others are set.
            foreach (var (format, text, parts) in new[]
            {
                (Format._24HourSystem, "23:60:07", new[] { 23, -1, 7 }), (Format._24HourSystem, "24:59:07", new[] { -1, 59, 7 }),
                (Format._24HourSystem, "12:30:75", new[] { 12, 30, -1 }), (Format._24HourSystem, "12:75", new[] { 12, -1, 0 }),
                (Format._12HourSystem, "12:3 PM", new[] { 12, 3, 0 }), (Format._12HourSystem, "0:5", new[] { -1, 5, 0 }),
                (Format._12HourSystem, "13:5", new[] { -1, 5, 0 })
            })
            {
                // Parse is static and takes the format, because the hour range is 0 to 23 or 1 to
                // 12 depending on it; a missing seconds part becomes 0, as in "12:75".
                var time = TextParseTimeData.Parse(format, text);
                Assert.Equal(parts, new[] { time.Hour, time.Minute, time.Second });
            }
            // A "PM" marker leaves IsAm false.
            Assert.False(TextParseTimeData.Parse(Format._12HourSystem, "12:3 PM").IsAm);
        }
    }
}
