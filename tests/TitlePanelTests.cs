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

        static GameObject Ui(string name, Transform parent, float width, float height)
        {
            var go = new GameObject(name);
            var rt = go.AddComponent<RectTransform>();
            rt.SetParent(parent, false);
            rt.sizeDelta = new Vector2(width, height);
            return go;
        }

        [Fact]
        public void TitleBarSetsTextAndIconMaximizesRestoresDragsAndCloses()
        {
            var desk = Ui("desk", null, 800, 600);
            var window = Ui("window", desk.transform, 200, 100);
            var bar = Ui("Title", window.transform, 200, 20);
            var text = Ui("Left", bar.transform, 0, 0);
            text = Ui("TabContent", text.transform, 0, 0);
            var icon = Ui("TitleIcon", text.transform, 16, 16).AddComponent<Image>();
            var title = Ui("TitleText", text.transform, 100, 20).AddComponent<Text>();
            var buttons = Ui("TabContent", Ui("Right", bar.transform, 0, 0).transform, 0, 0).transform;
            foreach (var name in new[] { "Max", "Normal", "Close" }) Ui(name, buttons, 20, 20).AddComponent<Button>();
            var control = bar.AddComponent<TitlePanelControl>();
            var events = "";
            control.OnMaxButtonClick.AddListener(() => events += "max ");
            control.OnNormalButtonClick.AddListener(() => events += "normal ");
            control.OnCloseButtonClick.AddListener(() => events += "close");

            control.TitleString = "A";
            Assert.Equal("A", title.text);
            control.EnableShowIcon = false;
            Assert.False(icon.gameObject.activeSelf);
            var sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
            control.SetIconSprite(sprite);
            Assert.Same(sprite, icon.sprite);

            var rt = (RectTransform)window.transform;
            Pointer.Click(buttons.Find("Max").gameObject);
            Assert.Equal(new Vector2(800, 600), rt.rect.size);
            Pointer.Click(buttons.Find("Normal").gameObject);
            Assert.Equal(new Vector2(200, 100), rt.rect.size);
            Assert.Equal(Vector2.zero, rt.anchoredPosition);

            control.EnableDrag = true;
            Pointer.Down(bar, new Vector2(100, 50));
            Pointer.Drag(bar, new Vector2(130, 40), new Vector2(30, -10));
            Assert.Equal(new Vector3(30, -10, 0), rt.localPosition);
            Pointer.Drag(bar, new Vector2(1000, -1000), new Vector2(870, -960));
            Assert.Equal(new Vector3(300, -250, 0), rt.localPosition);
            Pointer.Up(bar);
            Pointer.Click(buttons.Find("Max").gameObject);
            Pointer.Click(buttons.Find("Normal").gameObject);
            Assert.Equal(new Vector3(300, -250, 0), rt.localPosition);

            control.EnableDrag = false;
            Pointer.Down(bar, new Vector2(0, 0));
            Pointer.Drag(bar, new Vector2(-50, 0), new Vector2(-50, 0));
            Assert.Equal(300, rt.localPosition.x);
            Pointer.Up(bar);

            Pointer.Click(buttons.Find("Close").gameObject);
            Assert.True(window != null);
            Engine.RunFrames(1);
            Assert.True(window == null);
            Assert.Equal("max normal max normal close", events);
        }
    }
}
