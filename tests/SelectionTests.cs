using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class SelectionTests
    {
        public SelectionTests()
        {
            Engine.Reset();
        }

        private static Toggle Option(string label, SingleSelect.GroupID group)
        {
            var go = new SingleSelectCreator().Create();
            go.transform.Find("LabelArea/Label").GetComponent<Text>().text = label;
            go.GetComponent<SingleSelect>().groupID = group;
            return go.GetComponent<Toggle>();
        }

        [Fact]
        public void SingleSelectKeepsOneOptionOnInItsGroup()
        {
            const SingleSelect.GroupID group = SingleSelect.GroupID.Group91;
            var a = Option("a", group);
            var b = Option("b", group);
            var c = Option("c", group);
            a.isOn = true;
            c.isOn = true;
            Engine.RunFrames(1);
            // Registering a second option that is on switches it off.
            Assert.True(a.isOn);
            Assert.False(c.isOn);

            b.isOn = true;
            Assert.False(c.isOn);
            Assert.Equal("b", b.GetComponent<SingleSelect>().GetSelectedElementText());
            b.isOn = false;
            Assert.True(b.isOn);

            var select = a.GetComponent<SingleSelect>();
            select.HideBkOnChecked = true;
            a.isOn = true;
            Assert.False(b.isOn);
            Assert.False(a.transform.Find("BackgroundArea/Background").GetComponent<Image>().enabled);
            Assert.Equal("a", c.GetComponent<SingleSelect>().GetSelectedElementText());

            select.GroupAllowAllOff = true;
            Assert.True(c.GetComponent<SingleSelect>().GroupAllowAllOff);
            a.isOn = false;
            Assert.False(a.isOn);
            Assert.Null(b.GetComponent<SingleSelect>().GetSelectedElementText());

            var alone = Option("alone", SingleSelect.GroupID.NoGroup);
            Engine.RunFrames(1);
            alone.isOn = true;
            Assert.True(alone.isOn);
            Assert.Equal("alone", alone.GetComponent<SingleSelect>().GetSelectedElementText());
        }

        [Fact]
        public void SelectListTemplateAndSelectItemPushItsSettings()
        {
            var go = new SelectListCreator().Create();
            Assert.NotNull(go.GetComponent<SelectList>());
            Assert.Equal(2, go.transform.Find("Background").GetComponent<VerticalLayoutGroup>().padding.left);
            var template = (RectTransform)go.transform.Find("Template");
            Assert.Equal(Vector3.zero, template.localScale);
            Assert.Equal(new Vector2(152, 30), template.sizeDelta);
            var label = template.Find("Label").GetComponent<Text>();
            Assert.Equal("选择选项", label.text);
            Assert.Equal((Color)new Color32(102, 102, 102, 255), label.color);
            Assert.Equal(116, label.rectTransform.rect.width);

            var item = new SelectItem(template);
            var sprite = Resources.Load<Sprite>("select");
            item.Size = new Vector2(200, 40);
            item.IconSize = new Vector2(20, 20);
            item.HighlightedSprite = sprite;
            item.CheckmarkSprite = sprite;
            item.FontSize = 20;
            item.NormaColor = Color.red;
            item.HighlightedColor = Color.green;
            var toggle = template.GetComponent<Toggle>();
            Assert.Equal(new Vector2(200, 40), new Vector2(template.GetComponent<LayoutElement>().preferredWidth,
                template.GetComponent<LayoutElement>().preferredHeight));
            Assert.Equal(new Vector2(20, 20), toggle.graphic.rectTransform.sizeDelta);
            Assert.Equal(Selectable.Transition.SpriteSwap, toggle.transition);
            Assert.Same(sprite, toggle.spriteState.highlightedSprite);
            Assert.Same(sprite, ((Image)toggle.graphic).sprite);
            Assert.Equal(20, label.fontSize);
            Assert.Equal(Color.red, label.color);
            Pointer.Enter(template.gameObject);
            Assert.Equal(Color.green, label.color);

            var icons = new TwoSprite();
            (string, Sprite) seen = default;
            icons.OnSpriteChanged.AddListener((key, s) => seen = (key, s));
            icons.SpriteTwo = sprite;
            Assert.Equal((TwoSprite.Two, sprite), seen);
        }
    }
}
