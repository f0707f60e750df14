/*
 * Checks the calendar that CalendarCreator builds, through its own controls: the 42-cell day grid,
 * the year and month dropdowns, the month arrows, the today button, the styles that add lunar
 * texts and flags, the text and holiday helpers, the local skin and TimeTool's time formats. Every
 * test starts from Engine.Reset in the constructor. The grid tests run one frame before their
 * first checks. Cells reads one named child of every day toggle in grid order and gives null for a
 * child that is hidden or missing, so the cell indexes below count from the grid's top left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldeLor.UI;
using MeldeLor.UI.Calendar;
using MeldeLor.UI.Calendar.LunarCalendar;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class CalendarTests
    {
        public CalendarTests()
        {
            Engine.Reset();
        }

        /// <summary>
        /// The texts of the given child of the 42 day cells; null where it is missing or hidden.
        /// </summary>
        private static string[] Cells(Calendar calendar, string child)
        {
            // Cells come in the order GetComponentsInChildren returns the toggles, and the tests
            // read that order as row by row from the top left.
            return calendar.DateTimePanel.GetComponentsInChildren<Toggle>().Select(t => t.transform.Find(child))
                .Select(c => c != null && c.gameObject.activeSelf ? c.GetComponent<Text>().text : null).ToArray();
        }

        [Fact]
        public void MonthGridShowsSixWeeksAndMovesWithTheNavigation()
        {
            var calendar = new CalendarCreator().Create().GetComponent<Calendar>();
            // After one frame the captions show today's year and month with 年 and 月, and the week
            // header starts on 日 (Sunday).
            Engine.RunFrames(1);
            var today = DateTime.Today;
            Assert.Equal(today.Year + "年", calendar.YearDropDown.captionText.text);
            Assert.Equal(today.Month + "月", calendar.MonthDropDown.captionText.text);
            Assert.Equal(new[] { "日", "一", "二", "三", "四", "五", "六" },
                calendar.NavigationPanel.transform.Find("Week").GetComponentsInChildren<Text>().Select(t => t.text));
            // The year dropdown's options count up from MinYear, so with 2000 here, value 23 below
            // is 2023.
            calendar.MinYear = 2000;

            calendar.SetDateTime(2024, 2, 10);
            var labels = Cells(calendar, "Label");
            var days = calendar.DateTimePanel.GetComponentsInChildren<Toggle>();
            // 1 February 2024 is a Thursday, so a Sunday-first grid opens with 28 to 31 January in
            // cells 0–3 and puts the 1st in cell 4.
            Assert.Equal(new[] { "28", "29", "30", "31", "1" }, labels.Take(5));
            Assert.Equal(new[] { "29", "1", "2" }, labels.Skip(32).Take(3));
            Assert.Equal("9", labels[41]);
            // The leap February's 29 days fill cells 4 to 32, and only these are interactable; 1
            // March is cell 33, so cell 41 is the 9th, and the picked 10th is cell 13.
            Assert.Equal(Enumerable.Range(0, 42).Select(i => i >= 4 && i < 33), days.Select(t => t.interactable));
            Assert.True(days[13].isOn);

            calendar.NextMonth.onClick.Invoke();
            Assert.Equal("3月", calendar.MonthDropDown.captionText.text);
            // March 2024 starts on a Friday, so cell 0 is 25 February.
            Assert.Equal("25", Cells(calendar, "Label")[0]);
            calendar.PreMonth.onClick.Invoke();
            Assert.Equal("28", Cells(calendar, "Label")[0]);
            calendar.MonthDropDown.value = 11;
            calendar.NextMonth.onClick.Invoke();
            Assert.Equal("12月", calendar.MonthDropDown.captionText.text);
            calendar.YearDropDown.value = 23;
            Assert.Equal("2023年", calendar.YearDropDown.captionText.text);
            Assert.Equal(2023, calendar.CurrentDateTime.Year);
            // December is still the shown month, so exactly the 31 cells labelled 1 to 31 are
            // interactable in 2023.
            Assert.Equal(Enumerable.Range(1, 31).Select(d => d.ToString()),
                days.Where(t => t.interactable).Select(t => t.transform.Find("Label").GetComponent<Text>().text));

            calendar.SetDateTime(2024, 2, 10);
            calendar.CurrentDateOfShow = Calendar.DateOfShow.Monday;
            Assert.Equal("一", calendar.NavigationPanel.transform.Find("Week").GetComponentInChildren<Text>().text);
            // With Monday first, Thursday 1 February moves to cell 3 and the grid opens on Monday
            // 29 January.
            Assert.Equal("29", Cells(calendar, "Label")[0]);

            calendar.ReturnToday.onClick.Invoke();
            Assert.Equal(today.Year + "年", calendar.YearDropDown.captionText.text);
            Assert.Equal(today.Month + "月", calendar.MonthDropDown.captionText.text);
            var selected = days.Single(t => t.isOn);
            Assert.Equal(today.Day.ToString(), selected.transform.Find("Label").GetComponent<Text>().text);
        }

        [Fact]
        public void AYearRangeSetBeforeStartIsKept()
        {
            // MinYear first, with and without a MaxYear after it; a missing max is 5 years ahead.
            var calendars = new[] { 2030, 0 }.Select(max =>
            {
                var calendar = new CalendarCreator().Create().GetComponent<Calendar>();
                calendar.MinYear = 2000;
                // Both year ranges are set before the first frame, and the options read after that
                // frame must still match them.
                if (max != 0) calendar.MaxYear = max;
                return calendar.YearDropDown;
            }).ToArray();
            Engine.RunFrames(1);
            Assert.Equal(new[] { "2000年", "2030年" }, new[] { calendars[0].options[0].text, calendars[0].options.Last().text });
            // With no MaxYear the options run from 2000 to Year + 5 inclusive, which is Year + 5 −
            // 2000 + 1 entries.
            Assert.Equal(DateTime.Today.Year + 6 - 2000, calendars[1].options.Count);
            Assert.Equal(DateTime.Today.Year + "年", calendars[1].captionText.text);
        }

        [Fact]
        public void OnlyPickingADayRaisesTheSelectionAndSetsTheCurrentDate()
        {
            var calendar = new CalendarCreator().Create().GetComponent<Calendar>();
            var picked = new List<string>();
            calendar.OnSelectedDateTime.AddListener(d => picked.Add(d.Year + "-" + d.Month + "-" + d.Day));
            Engine.RunFrames(1);
            var today = DateTime.Today;
            // The first frame raises exactly one selection, for today, before any day is picked.
            Assert.Equal(new[] { today.Year + "-" + today.Month + "-" + today.Day }, picked);
            calendar.MinYear = 2000;

            calendar.SetDateTime(2024, 2, 10);
            Assert.Equal("2024-2-10", picked.Last());
            Assert.Equal(10, calendar.CurrentDateTime.Day);
            var days = calendar.DateTimePanel.GetComponentsInChildren<Toggle>();
            // Cell 23 is 20 February (cell 4 holds the 1st); picking it raises the event and sets
            // CurrentDateTime.
            days[23].isOn = true;
            Assert.Equal("2024-2-20", picked.Last());
            Assert.Equal(new Calendar.CalendarDateTime(2024, 2, 20), calendar.CurrentDateTime, new DateComparer());
            // A day of another month cannot be picked.
            days[0].isOn = true;
            // Cell 0 holds 28 January, which is not interactable, and switching it on adds nothing
            // to the list.
            Assert.Equal("2024-2-20", picked.Last());

            // Redraws keep quiet, and a new month or week start drops the selection.
            int count = picked.Count;
            calendar.CurrentStyle = Calendar.Style.Lunar;
            calendar.RefreshDateTime();
            calendar.CurrentDateOfShow = Calendar.DateOfShow.Monday;
            calendar.NextMonth.onClick.Invoke();
            calendar.YearDropDown.value--;
            // None of these redraws or moves adds a selection, and no cell is left on afterwards;
            // the year step takes March 2024 back to 2023.
            Assert.Equal(count, picked.Count);
            Assert.DoesNotContain(days, t => t.isOn);

            // A new year range keeps the caption on the shown year, or clamps the year into it.
            calendar.MinYear = 1990;
            // The range now starts at 1990, which shifts the option indexes, but the caption still
            // shows 2023.
            Assert.Equal("2023年", calendar.YearDropDown.captionText.text);
            calendar.MaxYear = 2022;
            Assert.Equal("2022年", calendar.YearDropDown.captionText.text);
            // A MaxYear below the shown year pulls both the caption and CurrentDateTime down to
            // it, while the 1980 below MinYear 1990 is refused.
            Assert.Equal(2022, calendar.CurrentDateTime.Year);
            calendar.MaxYear = 1980;
            Assert.Equal(2022, calendar.MaxYear);

            // English captions still begin with the number the dropdown handlers read back.
            calendar.CurrentLanguage = Calendar.Language.English;
            Assert.Equal("2022", calendar.YearDropDown.captionText.text);
            Assert.Equal("Today", calendar.ReturnToday.GetComponentInChildren<Text>().text);
            calendar.YearDropDown.value--;
            // Stepping the year down still works from the bare English caption: 2022 − 1 = 2021.
            Assert.Equal(2021, calendar.CurrentDateTime.Year);
        }

        /// <summary>
        /// Every date hashes to 0, so equality rests on CalendarDateTime.Equals alone, which is
        /// what Assert.Equal calls with this comparer.
        /// </summary>
        private class DateComparer : IEqualityComparer<Calendar.CalendarDateTime>
        {
            public bool Equals(Calendar.CalendarDateTime x, Calendar.CalendarDateTime y) => x.Equals(y);
            public int GetHashCode(Calendar.CalendarDateTime obj) => 0;
        }

        [Fact]
        public void LunarAndFlagStylesShowHolidaysTermsLunarDaysAndTheUsersMarks()
        {
            var calendar = new CalendarCreator().Create().GetComponent<Calendar>();
            Engine.RunFrames(1);
            calendar.MinYear = 2000;
            calendar.AddText(new DateInfo(2024, 2, 15, "ignored in Solar style"));
            calendar.CurrentStyle = Calendar.Style.Lunar;
            calendar.SetDateTime(2024, 2, 10);
            var texts = Cells(calendar, "Text");
            // Cells 7 to 14 are 4 to 11 February 2024: 立春 on the 4th, lunar days up to 除夕 on the
            // 9th, 春节 on the 10th and 初二 on the 11th.
            Assert.Equal(new[] { "立春", "廿六", "廿七", "廿八", "廿九", "除夕", "春节", "初二" }, texts.Skip(7).Take(8));
            // 情人节 on 14 February (cell 17) and 元宵节 on 24 February (cell 27) take their cells.
            Assert.Equal("情人节", texts[17]);
            Assert.Equal("元宵节", texts[27]);
            calendar.SetDateTime(2024, 10, 1);
            // 1 October 2024 is a Tuesday in cell 2; cell 4, 3 October, begins the lunar ninth
            // month and shows 九月 instead of a day.
            Assert.Equal(new[] { "国庆节", "三十", "九月" }, Cells(calendar, "Text").Skip(2).Take(3));

            calendar.CurrentStyle = Calendar.Style.WithFlag;
            calendar.AddFlag(new DateInfo(2024, 10, 14, "休") { Color = Color.red });
            calendar.AddText(new DateInfo(2024, 10, 15, "生日"));
            calendar.RefreshDateTime();
            var flag = calendar.DateTimePanel.GetComponentsInChildren<Toggle>()[15].transform.Find("Flag").GetComponent<Text>();
            Assert.Equal("休", Cells(calendar, "Flag")[15]);
            Assert.Equal(Color.red, flag.color);
            Assert.Equal("生日", Cells(calendar, "Text")[16]);
            Assert.Equal(1, Cells(calendar, "Flag").Count(f => f != null));

            // A month change in WithFlag style redraws the texts as well as the flags.
            calendar.PreMonth.onClick.Invoke();
            // September 2024 begins on a Sunday, yet 白露 (7 September) is cell 13, so the grid
            // opens with a whole week of August and the 1st sits in cell 7.
            Assert.Equal("白露", Cells(calendar, "Text")[13]);
            Assert.DoesNotContain(Cells(calendar, "Flag"), f => f != null);
            calendar.NextMonth.onClick.Invoke();
            calendar.RemoveFlag(new DateInfo(2024, 10, 14, null));
            calendar.RemoveText(new DateInfo(2024, 10, 15, null));
            calendar.AddFlag(new DateInfo(2024, 10, 20, "班"));
            calendar.RefreshDateTime();
            Assert.Equal("十三", Cells(calendar, "Text")[16]);
            // With the text removed, cell 16 (15 October) falls back to its lunar day 十三, and the
            // one flag left is the new one for 20 October.
            Assert.Equal(new[] { "班" }, Cells(calendar, "Flag").Where(f => f != null));

            // Lunar style hides the flags, and flags are taken only in WithFlag style.
            calendar.CurrentStyle = Calendar.Style.Lunar;
            calendar.AddFlag(new DateInfo(2024, 10, 21, "x"));
            Assert.DoesNotContain(Cells(calendar, "Flag"), f => f != null);
            calendar.CurrentStyle = Calendar.Style.Solar;
            Assert.DoesNotContain(Cells(calendar, "Text"), t => t != null);
        }

        [Fact]
        public void TextsFollowTheirOrderAndTheTermsAndLunarDatesAreRight()
        {
            var setting = new WithTextSetting();
            // A date with no text, holiday or term gives an empty string, not null.
            Assert.Equal(string.Empty, setting.GetText(DateTime.MinValue));
            setting.CalendarText.AddDateInfo(new DateInfo(2024, 2, 10, "a"));
            setting.CalendarText.AddDateInfo(new DateInfo(2024, 2, 10, "b"));
            // For two infos on one date, the later one wins.
            Assert.Equal("b", setting.GetText(new DateTime(2024, 2, 10)));
            // DateInfo equality looks only at the date, so the set holds one entry and removing
            // with a null text finds the info.
            Assert.Single(new HashSet<DateInfo> { new DateInfo(2024, 2, 10, "a"), new DateInfo(2024, 2, 10, "b") });
            setting.CalendarText.RemoveDateInfo(new DateInfo(2024, 2, 10, null));
            Assert.Equal("春节", setting.GetText(new DateTime(2024, 2, 10)));
            Assert.Null(setting.GetFlag(new DateTime(2024, 2, 10)));
            // 25 July 2025 opens the leap sixth month, so its text is the month name with 闰.
            Assert.Equal("闰六月", setting.GetText(new DateTime(2025, 7, 25)));

            // The terms of January to March come from the year before's search; 2021's winter
            // solstice fell at 23:59 Beijing time.
            var term = new SolarTerm();
            Assert.Equal("小寒", term.GetSolarTerm(new DateTime(2025, 1, 5)));
            Assert.Equal("冬至", term.GetSolarTerm(new DateTime(2021, 12, 21)));
            // The day after the solstice gives an empty string, so a term marks only its own day.
            Assert.Equal(string.Empty, term.GetSolarTerm(new DateTime(2021, 12, 22)));

            // 2028 has a leap fifth month, whose fifth day is no second 端午节.
            var lunar = new LunarHoliday();
            Assert.Equal("端午节", lunar.GetCalendarText(2028, 5, 28));
            Assert.Equal(string.Empty, lunar.GetCalendarText(2028, 6, 27));
            // 除夕 is the last day of the twelfth lunar month, here 28 January 2025.
            Assert.Equal("除夕", lunar.GetCalendarText(2025, 1, 28));
            var date = new ChineseDateTime(new DateTime(2028, 6, 27));
            Assert.Equal("戊申 闰五月初五", date.GetYear() + " " + date.GetLeap() + date.GetMonth() + date.GetDay());
            Assert.Equal(new[] { 29, 30, 29 }, new[] { 1, 2, 12 }.Select(m => lunar.DaysInLunarMonth(2024, m)));
        }

        [Fact]
        public void LocalSkinSuiteDressesTheCalendar()
        {
            var go = new CalendarCreator().Create();
            var define = new CalendarSkinDefine();
            new CalendarLocalSkinSuite().Apply(go);
            // With ?. an Image that has no sprite gives a null name, so the check fails instead of
            // throwing.
            string Sprite(string path) => go.transform.Find(path).GetComponent<Image>().sprite?.name;
            Assert.Equal(define.PanelBackground, Sprite("NavigationPanel"));
            Assert.Equal(define.PanelBackground, Sprite("DateTimePanel"));
            Assert.Equal(define.DropdownBackground, Sprite("NavigationPanel/MonthDropdown"));
            Assert.Equal(define.DropdownArrow, Sprite("NavigationPanel/YearDropdown/Arrow"));
            Assert.Equal(define.Today, Sprite("NavigationPanel/TodayButton"));
            Assert.Equal(define.LeftArrowNormal, Sprite("NavigationPanel/PreMonth"));
            var next = go.transform.Find("NavigationPanel/NextMonth").GetComponent<Button>();
            Assert.Equal(define.RightArrowNormal, Sprite("NavigationPanel/NextMonth"));
            Assert.Equal(new[] { define.RightArrowHighlighted, define.RightArrowPressed, define.RightArrowDisabled },
                new[] { next.spriteState.highlightedSprite.name, next.spriteState.pressedSprite.name, next.spriteState.disabledSprite.name });

            var days = go.transform.Find("DateTimePanel").GetComponentsInChildren<Toggle>();
            Assert.Equal(42, days.Length);
            // All 42 toggles use sprite swap, and the disabled state reuses the normal sprite.
            Assert.All(days, t =>
            {
                Assert.Equal(Selectable.Transition.SpriteSwap, t.transition);
                Assert.Equal(define.DateTimeNormal, ((Image)t.targetGraphic).sprite.name);
                Assert.Equal(define.DateTimeSelected, ((Image)t.graphic).sprite.name);
                Assert.Equal(define.DateTimeHighlighted, t.spriteState.highlightedSprite.name);
                Assert.Equal(define.DateTimePressed, t.spriteState.pressedSprite.name);
                Assert.Equal(define.DateTimeNormal, t.spriteState.disabledSprite.name);
            });
            // The dropdowns' inactive templates keep their own item look.
            Assert.NotEqual(define.DateTimeNormal, Sprite("NavigationPanel/YearDropdown/Template/Viewport/Content/Item/Item Background"));
        }

        [Fact]
        public void TimeToolFormatsSeconds()
        {
            // 3725.9 s is 1 h 2 min 5.9 s, and the fraction is dropped, not rounded up.
            Assert.Equal("01:02:05", TimeTool.GetTimer(3725.9f));
            // 360000 s is 100 hours, and the hours keep all three digits.
            Assert.Equal("100:00:00", TimeTool.GetTimer(360000));
            // GetTimers shows only minutes and seconds, so 3725 s loses its hour; 7199 s below
            // likewise gives 59:59.
            Assert.Equal("02:05", TimeTool.GetTimers(3725));
            Assert.Equal("02:14", TimeTool.TransTimeSecondIntToString(134));
            Assert.Equal("59:59", TimeTool.TransTimeSecondIntToString(7199));
        }
    }
}
