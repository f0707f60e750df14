/*
 * Checks that each creator builds the GameObject tree that callers look up by path and links the
 * Unity UI components to those children. It then exercises the behaviour components that the
 * creators attach. Some states change only during a frame, such as the checkbox's grey mark and
 * the toast's size, so those checks follow Engine.RunFrames. The last test covers the overloads
 * that parent the result under a target or pass it to an ISkinSuite, and RecordingSuite shows
 * which object Apply received.
 */
using MeldeLor.UI;
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class CreatorTests
    {
        public CreatorTests()
        {
            Engine.Reset();
        }

        /// <summary>
        /// Keeps only the last object passed to Apply, so a test can see which object a creator
        /// skinned.
        /// </summary>
        private class RecordingSuite : ISkinSuite
        {
            public string DefaultIdentifier { get; set; }
            public GameObject Applied;

            public void Apply(GameObject target)
            {
                Applied = target;
            }
        }

        [Fact]
        public void CheckboxShowsCheckmarkWhenOnAndGreyMarkWhenDisabled()
        {
            var go = new CheckboxCreator().Create();
            var toggle = go.GetComponent<Toggle>();
            var checkmark = go.transform.Find("Background/Checkmark").GetComponent<Image>();
            var gary = go.transform.Find("Background/CheckmarkGary").gameObject;
            Assert.NotNull(go.GetComponent<Checkbox>());
            Assert.Equal("Checkbox", go.name);
            Assert.Equal("Checkbox", go.transform.Find("Label").GetComponent<Text>().text);
            Assert.Same(go.transform.Find("Background").GetComponent<Image>(), toggle.targetGraphic);
            Assert.Same(checkmark, toggle.graphic);

            // A new checkbox is on; turning it off sets the checkmark's alpha to 0 instead of
            // deactivating it.
            Assert.Equal(1f, checkmark.color.a);
            toggle.isOn = false;
            Assert.Equal(0f, checkmark.color.a);

            // CheckmarkGary updates during a frame and shows only while the toggle is both on and
            // not interactable; turning the toggle off hides it again even when disabled.
            Engine.RunFrames(1);
            Assert.False(gary.activeSelf);
            toggle.isOn = true;
            toggle.interactable = false;
            Engine.RunFrames(1);
            Assert.True(gary.activeSelf);
            toggle.isOn = false;
            Engine.RunFrames(1);
            Assert.False(gary.activeSelf);
        }

        [Fact]
        public void SwitchStretchesBothSpritesOverItsSizeAndHidesTheLabel()
        {
            var go = new SwitchCreator().Create();
            Assert.Equal("Switch", go.name);
            // Both sprites stretch over the switch's 92 x 30 size.
            foreach (var path in new[] { "Background", "Background/Checkmark" })
            {
                var rect = ((RectTransform)go.transform.Find(path)).rect;
                Assert.Equal(new Vector2(92, 30), rect.size);
            }
            Assert.False(go.transform.Find("Label").gameObject.activeSelf);
        }

        [Fact]
        public void SimpleButtonAndPanel()
        {
            var button = new SimpleButtonCreator().Create();
            var b = button.GetComponent<Button>();
            Assert.Equal(new Vector2(160, 30), ((RectTransform)button.transform).sizeDelta);
            Assert.Equal(Navigation.Mode.None, b.navigation.mode);
            Assert.Same(button.GetComponent<Image>(), b.image);
            Assert.Equal(Image.Type.Sliced, b.image.type);
            Assert.NotEqual(b.colors.normalColor, b.colors.pressedColor);

            var parent = UICreator.CreateUIElementRoot("Parent", new Vector2(300, 200));
            // The panel is parented under the given object and fills it, so its rect takes the
            // parent's 300 x 200.
            var panel = new UguiPanelCreator().Create(parent);
            Assert.Same(parent.transform, panel.transform.parent);
            Assert.Equal(new Vector2(300, 200), ((RectTransform)panel.transform).rect.size);
            Assert.Equal(UIConfig.PanelColor, panel.GetComponent<Image>().color);
        }

        [Fact]
        public void ToastHasHiddenIconAndTextAndGrowsWithTheText()
        {
            var go = new ToastCreator().Create();
            Assert.NotNull(go.GetComponent<Toast>());
            var icon = (RectTransform)go.transform.Find("Icon");
            Assert.False(icon.gameObject.activeSelf);
            Assert.Equal(new Vector2(16, 16), icon.sizeDelta);
            var text = go.transform.Find("Text").GetComponent<Text>();
            Assert.Equal("Toast", text.text);

            Engine.RunFrames(1);
            // Padding 8 on each side around the 150 x 25 minimum of the text.
            Assert.Equal(new Vector2(166, 41), ((RectTransform)go.transform).rect.size);
            // Forty characters need more than the 150 minimum width, so after the next frame the
            // toast is wider than 166.
            text.text = new string('a', 40);
            Engine.RunFrames(1);
            Assert.True(((RectTransform)go.transform).rect.width > 166);
        }

        [Fact]
        public void NullStatusStylesShowPlaceAndReportTheButton()
        {
            var status = new NullStatusCreator().Create().GetComponent<NullStatus>();
            var clicks = 0;
            status.ButtonClickEvent.AddListener(() => clicks++);
            Assert.Equal("暂无相关内容", status.Text.text);
            // In the default style only the text shows; the icon and the button start inactive.
            Assert.False(status.Icon.gameObject.activeSelf || status.Button.gameObject.activeSelf);

            // SetElementDefaultPosition places the children for the current style: the icon at y
            // 45 and the button at y -35, with both shown.
            status.Style = NullStatus.NullStatusStyle.WithIconButton;
            status.SetElementDefaultPosition();
            Assert.True(status.Icon.gameObject.activeSelf && status.Button.gameObject.activeSelf);
            Assert.Equal(new Vector2(0, 45), status.Icon.rectTransform.anchoredPosition);
            Assert.Equal(new Vector2(0, -35), ((RectTransform)status.Button.transform).anchoredPosition);
            Pointer.Click(status.Button.gameObject);
            Assert.Equal(1, clicks);

            // WithButton hides the icon and raises the text to y 18; WithIcon hides the button and
            // puts the text at y -24.
            status.Style = NullStatus.NullStatusStyle.WithButton;
            status.SetElementDefaultPosition();
            Assert.False(status.Icon.gameObject.activeSelf);
            Assert.Equal(new Vector2(0, 18), status.Text.rectTransform.anchoredPosition);
            status.Style = NullStatus.NullStatusStyle.WithIcon;
            status.SetElementDefaultPosition();
            Assert.False(status.Button.gameObject.activeSelf);
            Assert.Equal(new Vector2(0, -24), status.Text.rectTransform.anchoredPosition);
            // In the WithIcon style, calling onClick directly leaves the count at 1, so the click
            // does not reach ButtonClickEvent in that style.
            status.Button.onClick.Invoke();
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void UguiCreatorsBuildTheTreesTheirCallersLookUp()
        {
            var button = new UguiButtonCreator().Create();
            Assert.Equal("Text", button.transform.GetChild(0).name);
            Assert.Same(button.GetComponent<Image>(), button.GetComponent<Button>().targetGraphic);
            var projectButton = new ButtonCreator().Create();
            Assert.Single(projectButton.GetComponentsInChildren<Text>());
            Assert.NotNull(projectButton.transform.Find("Icon").GetComponent<Image>());

            var image = new ImageCreator().Create();
            Assert.Equal("Image", image.name);
            Assert.NotNull(image.GetComponent<ImageExtend>());
            var target = new GameObject("Target");
            // Given a target, UguiImageCreator adds the Image to that object and returns it
            // instead of making a new one.
            Assert.Same(target, new UguiImageCreator().Create(target));
            Assert.NotNull(target.GetComponent<Image>());
            Assert.Equal("Text", new UguiTextCreator().Create().name);

            var input = new UguiInputFieldCreator().Create().GetComponent<InputField>();
            Assert.Same(input.transform.Find("Text").GetComponent<Text>(), input.textComponent);
            Assert.Same(input.transform.Find("Placeholder").GetComponent<Text>(), input.placeholder);

            var slider = new UguiSliderCreator().Create().GetComponent<Slider>();
            Assert.Same(slider.transform.Find("Fill Area/Fill"), slider.fillRect);
            Assert.Same(slider.transform.Find("Handle Slide Area/Handle"), slider.handleRect);
            Assert.NotNull(slider.transform.Find("Background").GetComponent<Image>());

            var scrollbar = new UguiScrollbarCreator().Create().GetComponent<Scrollbar>();
            Assert.Same(scrollbar.transform.Find("Sliding Area/Handle"), scrollbar.handleRect);

            // The dropdown's item template holds a label, a checkmark and a background, has only a
            // vertical scrollbar and starts inactive; the caption shows Option A.
            var dropdown = new UguiDropdownCreator().Create().GetComponent<Dropdown>();
            var item = dropdown.transform.Find("Template/Viewport/Content/Item");
            Assert.Same(item.Find("Item Label").GetComponent<Text>(), dropdown.itemText);
            Assert.Same(item.Find("Item Checkmark").GetComponent<Image>(), item.GetComponent<Toggle>().graphic);
            Assert.NotNull(item.Find("Item Background"));
            Assert.NotNull(dropdown.transform.Find("Template/Scrollbar").GetComponent<Scrollbar>());
            Assert.Null(dropdown.transform.Find("Template/Scrollbar Horizontal"));
            Assert.False(dropdown.template.gameObject.activeSelf);
            Assert.Equal("Option A", dropdown.transform.Find("Label").GetComponent<Text>().text);
        }

        [Fact]
        public void ScrollViewsAndTheirExtend()
        {
            var plain = new UguiScrollViewCreator().Create();
            // Only the project creator adds ScrollViewExtend.
            Assert.Null(plain.GetComponent<ScrollViewExtend>());
            var go = new ScrollviewCreator().Create();
            Assert.Equal("Scroll View", go.name);
            var scrollRect = go.GetComponent<ScrollRect>();
            Assert.Same(go.transform.Find("Viewport/Content"), scrollRect.content);
            Assert.Same(go.transform.Find("Viewport"), scrollRect.viewport);
            var vertical = go.transform.Find("Scrollbar Vertical");
            Assert.Same(vertical.GetComponent<Scrollbar>(), scrollRect.verticalScrollbar);
            Assert.Same(go.transform.Find("Scrollbar Horizontal").GetComponent<Scrollbar>(), scrollRect.horizontalScrollbar);

            var extend = go.GetComponent<ScrollViewExtend>();
            // HorizontalLock turns off horizontal scrolling and leaves vertical scrolling on.
            extend.HorizontalLock = true;
            Assert.False(scrollRect.horizontal);
            Assert.True(scrollRect.vertical);
            // Hide deactivates the vertical scrollbar, and it stays hidden through a frame; Show
            // brings it back with Permanent visibility.
            extend.VerticalVisibleType = VerticalVisibleType.Hide;
            Assert.False(vertical.gameObject.activeSelf);
            Engine.RunFrames(1);
            Assert.False(vertical.gameObject.activeSelf);
            extend.VerticalVisibleType = VerticalVisibleType.Show;
            Assert.True(vertical.gameObject.activeSelf);
            Assert.Equal(ScrollRect.ScrollbarVisibility.Permanent, scrollRect.verticalScrollbarVisibility);
            extend.HorizontalVisibleType = HorizontalVisibleType.Auto;
            Assert.Equal(ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport, scrollRect.horizontalScrollbarVisibility);
            // FixedWidth and FixedHeigh set the root's sizeDelta directly.
            extend.FixedWidth = 180;
            extend.FixedHeigh = 300;
            Assert.Equal(new Vector2(180, 300), ((RectTransform)go.transform).sizeDelta);
        }

        [Fact]
        public void CreateWithTargetParentsAndSkinsDressWhatWasMade()
        {
            var target = UICreator.CreateUIElementRoot("Target", new Vector2(50, 50));
            target.layer = 5;
            var suite = new RecordingSuite();
            // CreateWithSkins parents the new switch under the target, passes it to the suite's
            // Apply, and gives nested children the target's layer 5.
            var made = new SwitchCreator().CreateWithSkins(target, suite);
            Assert.Same(made, suite.Applied);
            Assert.Same(target.transform, made.transform.parent);
            Assert.Equal(5, made.transform.Find("Background/Checkmark").gameObject.layer);

            var status = new NullStatusCreator().Create(target);
            Assert.Same(target.transform, status.transform.parent);
            // Parenting goes one way only: the target itself stays a root object.
            Assert.Null(target.transform.parent);

            // With a target, ImageCreator returns the target itself with ImageExtend added, not a
            // new child.
            Assert.Same(target, new ImageCreator().CreateWithSkins(target, suite));
            Assert.NotNull(target.GetComponent<ImageExtend>());
            // Without a target the toggle is still passed to the suite and carries
            // TextSelectableColor.
            var alone = new UguiToggleCreator().CreateWithSkins(suite);
            Assert.Same(alone, suite.Applied);
            Assert.NotNull(alone.GetComponent<TextSelectableColor>());
        }
    }
}
