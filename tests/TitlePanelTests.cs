/*
 * Builds a title-panel window under an 800×600 desk and drives its title bar: it sets the text and
 * the icon, maximizes and restores the window, drags it, and closes it. The drags check that the
 * bar moves the window by the pointer's delta, keeps it inside the desk, and does nothing once
 * drag is disabled. The events string records the order in which the max, normal and close
 * listeners fire.
 */
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class TitlePanelTests
    {
        public TitlePanelTests() => Engine.Reset();

        [Fact]
        public void TitleBarSetsTextAndIconMaximizesRestoresDragsAndCloses()
        {
            var desk = new GameObject("desk").AddComponent<RectTransform>();
            // Max fills the window to this size; Normal brings it back to half of it.
            desk.sizeDelta = new Vector2(800, 600);
            var window = new TitlePanelCreator().Create(desk.gameObject);
            var bar = window.transform.Find("Title").gameObject;
            var icon = bar.transform.Find("Left/TabContent/TitleIcon").GetComponent<Image>();
            var title = bar.transform.Find("Left/TabContent/TitleText").GetComponent<Text>();
            var buttons = bar.transform.Find("Right/TabContent");
            var control = bar.GetComponent<TitlePanelControl>();
            Engine.RunFrames(1);
            var events = "";
            control.OnMaxButtonClick.AddListener(() => events += "max ");
            control.OnNormalButtonClick.AddListener(() => events += "normal ");
            control.OnCloseButtonClick.AddListener(() => events += "close");

            control.TitleString = "A";
            Assert.Equal("A", title.text);
            control.EnableShowIcon = true;
            Assert.True(icon.gameObject.activeSelf);
            var sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
            control.SetIconSprite(sprite);
            Assert.Same(sprite, icon.sprite);

            var rt = (RectTransform)window.transform;
            Pointer.Click(buttons.Find("Max").gameObject);
            Assert.Equal(new Vector2(800, 600), rt.rect.size);
            Pointer.Click(buttons.Find("Normal").gameObject);
            Assert.Equal(new Vector2(400, 300), rt.rect.size);
            // Normal also centres the window at the desk's origin.
            Assert.Equal(Vector2.zero, rt.anchoredPosition);

            control.EnableDrag = true;
            Pointer.Down(bar, new Vector2(100, 50));
            // The drag delta (30, -10) moves the window by the same amount.
            Pointer.Drag(bar, new Vector2(130, 40), new Vector2(30, -10));
            Assert.Equal(new Vector3(30, -10, 0), rt.localPosition);
            // A far drag is clamped to (200, -150): (800 - 400) / 2 and (600 - 300) / 2 keep the
            // 400×300 window inside the desk.
            Pointer.Drag(bar, new Vector2(1000, -1000), new Vector2(870, -960));
            Assert.Equal(new Vector3(200, -150, 0), rt.localPosition);
            Pointer.Up(bar);
            Pointer.Click(buttons.Find("Max").gameObject);
            // Maximizing and restoring returns the window to its dragged position, not to the
            // centre.
            Pointer.Click(buttons.Find("Normal").gameObject);
            Assert.Equal(new Vector3(200, -150, 0), rt.localPosition);

            control.EnableDrag = false;
            Pointer.Down(bar, new Vector2(0, 0));
            Pointer.Drag(bar, new Vector2(-50, 0), new Vector2(-50, 0));
            // With drag disabled, x stays at 200.
            Assert.Equal(200, rt.localPosition.x);
            Pointer.Up(bar);

            Pointer.Click(buttons.Find("Close").gameObject);
            // Close destroys the window only at the next frame; Unity's == treats a destroyed
            // object as null.
            Assert.True(window != null);
            Engine.RunFrames(1);
            Assert.True(window == null);
            Assert.Equal("max normal max normal close", events);
        }
    }
}
