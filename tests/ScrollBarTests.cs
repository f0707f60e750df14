/*
 * Drives a created horizontal scroll bar through one long scenario: button steps, range changes,
 * paging by holding the track, wheel scrolling while selected, handle dragging with clamping, and
 * removal. Each step starts from the value the step before left, so moving a step changes every
 * later expectation.
 */
using System.Collections.Generic;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ScrollBar = MeldeLor.UI.HorizontalScrollBar.HorizontalScrollBar;

namespace MeldeLor.Tests
{
    public class ScrollBarTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Engine.Reset runs before every test.
        /// </summary>
        public ScrollBarTests() => Engine.Reset();

        [Fact]
        public void BarStepsPagesDragsAndReportsEachValue()
        {
            // 240 wide: a 200 track between the two 20 buttons.
            var root = new HorizontalScrollBarCreator().Create();
            ((RectTransform)root.transform).sizeDelta = new Vector2(240, 20);
            var background = root.transform.Find("Background");
            var handle = (RectTransform)background.Find("ScrollHandler");
            var left = root.transform.Find("LeftButton").gameObject;
            var right = root.transform.Find("RightButton").gameObject;
            var bar = root.GetComponent<ScrollBar>();
            var seen = new List<float>();
            // Collects every reported value in order; the two left clicks below both add 0, so a
            // click at the minimum is still reported.
            bar.ScrollValueChangedObserver = seen.Add;
            Engine.RunFrames(1);
            Assert.Equal(new List<float> { 0 }, seen);
            Assert.Equal(10, handle.anchoredPosition.x);
            Assert.Equal(10, bar._pageSize);

            Pointer.Click(right);
            // 11.8 = 10 + 1.8: the handle runs from 10 at the minimum to 190 at the maximum, 180
            // pixels, and one step of 1.8 means that range spans 100.
            Assert.Equal(11.8f, handle.anchoredPosition.x, 3);
            Pointer.Click(left);
            Pointer.Click(left);
            Assert.Equal(new List<float> { 0, 1, 0, 0 }, seen);
            Assert.Equal(1, bar.SetScrollRange(5, 5));
            Assert.Equal(2, bar.SetScrollRange(-1, 5));
            Pointer.Click(right);
            Assert.Equal(0, bar.SetScrollRange(0, 200));
            Assert.Equal(2, bar._scrollValue);
            bar._scrollValue = 50;
            Engine.RunFrames(1);
            // Over 0..200 each unit is 180 / 200 = 0.9 pixels: 10 + 50 * 0.9 = 55.
            Assert.Equal(55, handle.anchoredPosition.x);

            // A press right of the handle pages once, then after a second repeats until the
            // handle reaches the mouse (x 0 on screen: value 100).
            Pointer.Down(background.gameObject);
            Assert.Equal(60, bar._scrollValue);
            Engine.RunFrames(120);
            Pointer.Up(background.gameObject);
            Assert.Equal(100, bar._scrollValue);
            Pointer.Select(background.gameObject);
            // With the track selected one wheel notch down adds 2.5; with nothing selected the
            // wheel is ignored.
            Engine.ScrollWheel(-1);
            Engine.RunFrames(1);
            Assert.Equal(102.5f, bar._scrollValue);
            Pointer.Select(null);
            Engine.ScrollWheel(-1);
            Engine.RunFrames(1);
            Assert.Equal(102.5f, bar._scrollValue);

            // Dragging the track rather than the handle leaves the value where it was.
            Pointer.BeginDrag(background.gameObject, new Vector2(-50, 0), Vector2.zero);
            Pointer.Drag(background.gameObject, new Vector2(-32, 0), new Vector2(18, 0));
            Pointer.EndDrag(background.gameObject, new Vector2(-32, 0), Vector2.zero);
            Assert.Equal(102.5f, bar._scrollValue);
            Pointer.BeginDrag(handle.gameObject, Vector2.zero, Vector2.zero);
            // A drag delta of 18 pixels is 18 / 0.9 = 20 units, so 102.5 becomes 122.5.
            Pointer.Drag(handle.gameObject, new Vector2(18, 0), new Vector2(18, 0));
            Assert.Equal(122.5f, seen[seen.Count - 1], 3);
            // Dragging far past the end clamps the value at 200 and the handle at 190.
            Pointer.Drag(handle.gameObject, new Vector2(500, 0), new Vector2(482, 0));
            Pointer.EndDrag(handle.gameObject, new Vector2(500, 0), Vector2.zero);
            Assert.Equal(190, handle.anchoredPosition.x);
            Assert.Equal(200, seen[seen.Count - 1]);

            // Removing the bar drops its listeners, though Background has no Button.
            Object.DestroyImmediate(bar);
            Pointer.Click(left);
            Assert.Equal(200, seen[seen.Count - 1]);
        }
    }
}
