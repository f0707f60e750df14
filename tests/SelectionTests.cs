/*
 * Tests SingleSelect grouping and SelectList. Options sharing a GroupID behave like radio buttons
 * once a frame registers them, with group settings readable through any member; SelectList builds
 * a template and items, tracks selected indexes, raises OnValueChanged on clicks, and takes its
 * checkmark from the SelectIcon pair for single or multiple choice.
 */
using System;
using System.Collections.Generic;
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

        /// <summary>
        /// Sets label and group before any frame runs, so the option has not started when the
        /// caller goes on.
        /// </summary>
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
            // While all-off is not allowed, switching off the option that is on is undone at once.
            b.isOn = false;
            Assert.True(b.isOn);

            var select = a.GetComponent<SingleSelect>();
            // HideBkOnChecked hides the Background image of an option that is on; turning a on
            // also takes b off.
            select.HideBkOnChecked = true;
            a.isOn = true;
            Assert.False(b.isOn);
            Assert.False(a.transform.Find("BackgroundArea/Background").GetComponent<Image>().enabled);
            // Any member answers for the group: c reports a's label.
            Assert.Equal("a", c.GetComponent<SingleSelect>().GetSelectedElementText());

            // Set through one member and seen through another, GroupAllowAllOff belongs to the
            // group; now a can go off and the selection text is null.
            select.GroupAllowAllOff = true;
            Assert.True(c.GetComponent<SingleSelect>().GroupAllowAllOff);
            a.isOn = false;
            Assert.False(a.isOn);
            Assert.Null(b.GetComponent<SingleSelect>().GetSelectedElementText());

            // A NoGroup option turns on by itself and reports its own label.
            var alone = Option("alone", SingleSelect.GroupID.NoGroup);
            Engine.RunFrames(1);
            alone.isOn = true;
            Assert.True(alone.isOn);
            Assert.Equal("alone", alone.GetComponent<SingleSelect>().GetSelectedElementText());

            // Set before Start, the flag reaches the group that its option creates.
            var d = Option("d", SingleSelect.GroupID.Group92);
            d.GetComponent<SingleSelect>().GroupAllowAllOff = true;
            d.isOn = true;
            Engine.RunFrames(1);
            d.isOn = false;
            Assert.False(d.isOn);
        }

        [Fact]
        public void SelectListTemplateAndSelectItemPushItsSettings()
        {
            var go = new SelectListCreator().Create();
            Assert.NotNull(go.GetComponent<SelectList>());
            // The creator's layout: Background padding, a Template scaled to zero at 152 by 30,
            // and its grey placeholder label 116 wide.
            Assert.Equal(2, go.transform.Find("Background").GetComponent<VerticalLayoutGroup>().padding.left);
            var template = (RectTransform)go.transform.Find("Template");
            Assert.Equal(Vector3.zero, template.localScale);
            Assert.Equal(new Vector2(152, 30), template.sizeDelta);
            var label = template.Find("Label").GetComponent<Text>();
            Assert.Equal("选择选项", label.text);
            Assert.Equal((Color)new Color32(102, 102, 102, 255), label.color);
            Assert.Equal(116, label.rectTransform.rect.width);

            // SelectItem writes each property into the template: Size into the LayoutElement,
            // IconSize into the toggle graphic, the highlighted sprite into a SpriteSwap
            // transition, the checkmark into the graphic's Image, font and colour into the label.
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
            // The label keeps NormaColor until the pointer enters, then takes HighlightedColor.
            Pointer.Enter(template.gameObject);
            Assert.Equal(Color.green, label.color);

            var icons = new TwoSprite();
            (string, Sprite) seen = default;
            // Setting SpriteTwo raises OnSpriteChanged with the TwoSprite.Two key and the new
            // sprite.
            icons.OnSpriteChanged.AddListener((key, s) => seen = (key, s));
            icons.SpriteTwo = sprite;
            Assert.Equal((TwoSprite.Two, sprite), seen);
        }

        [Fact]
        public void SelectListAddsItemsAndReportsSingleChoiceClicks()
        {
            var list = new SelectListCreator().Create().GetComponent<SelectList>();
            var raised = new List<int>();
            list.OnValueChanged.AddListener(raised.Add);
            list.AddItem("A");
            var b = list.AddItem("B");
            var c = list.AddItem("C");
            var background = list.transform.Find("Background");
            // Items go under Background in call order at scale one, unlike the zero-scaled
            // template, and nothing starts selected, so the index is -1.
            Assert.Equal(3, background.childCount);
            Assert.Equal("B", background.GetChild(1).Find("Label").GetComponent<Text>().text);
            Assert.Equal(Vector3.one, b.RectTransform.localScale);
            Assert.Equal(-1, list.SelectedIndex);

            Pointer.Click(b.Toggle.gameObject);
            Assert.Equal(1, list.SelectedIndex);
            Assert.Equal(new[] {1}, raised);
            Pointer.Click(c.Toggle.gameObject);
            Assert.Equal(new[] {2}, list.SelectedIndexes);
            // Clicking C adds 1 and then 2, so the event fires with B's index as well as C's.
            Assert.Equal(new[] {1, 1, 2}, raised);

            // An index past the three items throws and changes neither the selection nor the event
            // log.
            Assert.Throws<ArgumentOutOfRangeException>(() => list.SelectedIndex = 5);
            Assert.Equal(new[] {2}, list.SelectedIndexes);
            Assert.Equal(3, raised.Count);

            // Removing item 0 shifts C from index 2 to 1.
            list.RemoveItem(0);
            Assert.Equal(1, list.SelectedIndex);
            list.Clear();
            Assert.Equal(0, background.childCount);
        }

        [Fact]
        public void SelectListInMultipleChoiceKeepsSeveralOnUnderTheCheckboxIcon()
        {
            var list = new SelectListCreator().Create().GetComponent<SelectList>();
            list.SelectIcon = new TwoSprite {SpriteOne = Resources.Load<Sprite>("radio")};
            var items = new[] {list.AddItem("A"), list.AddItem("B"), list.AddItem("C")};
            // In single choice each item's checkmark comes from SpriteOne.
            Assert.Same(list.SelectIcon.SpriteOne, items[0].CheckmarkSprite);

            list.IsMultiple = true;
            var checkbox = Resources.Load<Sprite>("checkbox");
            // SpriteTwo is set after IsMultiple turns on and every item still picks it up, so the
            // items follow later changes to the icon pair.
            list.SelectIcon.SpriteTwo = checkbox;
            Pointer.Click(items[1].Toggle.gameObject);
            Pointer.Click(items[2].Toggle.gameObject);
            Assert.Equal(new[] {1, 2}, list.SelectedIndexes);
            Assert.All(items, item => Assert.Same(checkbox, item.CheckmarkSprite));
        }
    }
}
