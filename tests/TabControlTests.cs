/*
 * Tests the tab control end to end: pages are added, selected, inserted, removed, hidden and shown
 * through its methods and by clicking options, and the tests check which page containers are
 * active, where options sit and the order of the events raised. Most tests start from Create,
 * three pages after one frame, and read containers through Shown and positions through Rect and
 * Place. Position checks follow a call to Engine.RunFrames, and the first test logs every event
 * into one list to fix the order in which they fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class TabControlTests
    {
        public TabControlTests()
        {
            Engine.Reset();
        }

        // A tab control from its creator with three pages, laid out once.
        private static TabControl Create()
        {
            // The creator's control already holds one page, as the first event logged for an add
            // is index 1, so two adds make three.
            var tabControl = new TabControlCreator().Create().GetComponent<TabControl>();
            tabControl.AddTabPage();
            tabControl.AddTabPage();
            Engine.RunFrames(1);
            return tabControl;
        }

        /// <summary>
        /// One flag per page in list order, true where the page's container is active.
        /// </summary>
        private static bool[] Shown(TabControl tabControl)
        {
            return tabControl.TabPageList.Select(p => p.Container.activeSelf).ToArray();
        }

        /// <summary>
        /// With a path the rect is looked up below the component by Transform.Find; a missing path
        /// gives null, and the cast then yields null too.
        /// </summary>
        private static RectTransform Rect(Component component, string path = null)
        {
            return (RectTransform)(path == null ? component.transform : component.transform.Find(path));
        }

        [Fact]
        public void CreatedTabControlAddsSelectsRemovesHidesAndShowsPages()
        {
            var tabControl = new TabControlCreator().Create().GetComponent<TabControl>();
            var log = new List<string>();
            // Every event writes into one list, so the final assertion checks both which events
            // fired and in what order.
            tabControl.OnTabPageWillAdd.AddListener(i => log.Add("will add " + i));
            tabControl.OnTabPageAdded.AddListener(p => log.Add("added " + p.Index));
            tabControl.OnTabPageWillRemove.AddListener(i => log.Add("will remove " + i));
            tabControl.OnTabPageRemoved.AddListener(p => log.Add("removed " + p.Index));
            tabControl.OnValueChanged.AddListener(i => log.Add("selected " + i));
            tabControl.AddTabPage();
            tabControl.AddTabPage();
            var pages = tabControl.TabPageList.ToList();
            Engine.RunFrames(1);

            // The tabs sit side by side, 2 apart, and the first page is shown.
            Assert.Equal(new[] { "Option0", "Option1", "Option2" }, pages.Select(p => p.OptionText.text));
            // Each option is 100 wide, so with 2 between them the left edges are 0, 102 and 204.
            Assert.Equal(new[] { 0f, 102f, 204f }, pages.Select(p => Rect(p.Option).offsetMin.x));
            Assert.Equal(new[] { true, false, false }, Shown(tabControl));
            Assert.Equal("标签页_面板_normal", ((Image)pages[0].Option.targetGraphic).sprite.name);
            Assert.Equal("标签页_面板_selected", ((Image)pages[0].Option.graphic).sprite.name);
            Assert.Equal("标签页_面板_highlighted", pages[0].Option.spriteState.highlightedSprite.name);
            Assert.Equal("标签页_面板_内容", pages[0].Container.GetComponent<Image>().sprite.name);

            // Clicking an option selects its page, shows only its container and turns the other
            // options off.
            Pointer.Click(pages[2].Option.gameObject);
            Assert.Equal(2, tabControl.CurrentSelectedIndex);
            Assert.Equal(new[] { false, false, true }, Shown(tabControl));
            Assert.False(pages[0].Option.isOn);
            Assert.Equal(2, pages[2].Container.transform.GetSiblingIndex());

            // A page inserted before the selected one pushes it back, in the list and in the strip.
            tabControl.AddTabPage(1);
            Assert.Same(pages[2], tabControl.TabPageList[3]);
            // The selection moves to 3 before the added event fires, as "selected 3" sits between
            // "will add 1" and "added 1" in the log.
            Assert.Equal(3, tabControl.CurrentSelectedIndex);
            Assert.Equal(3, pages[2].Option.transform.GetSiblingIndex());
            Assert.Equal(new[] { false, false, false, true }, Shown(tabControl));
            // Index 2 now holds pages[1], the page that the insert at 1 pushed back.
            tabControl.CurrentSelectedIndex = 2;
            Assert.True(pages[1].Option.isOn);
            // Removing a page after the selected one leaves the index at 2 with no selection
            // event; the will-remove event gets the index asked for, the removed event logs the
            // page's own Index, 2.
            tabControl.RemoveTabPage(3);
            Assert.Equal(2, tabControl.CurrentSelectedIndex);

            // Hiding the selected page selects the nearest earlier one; showing it again does not.
            tabControl.HideTabPage(2);
            // Hiding deactivates the option's game object and moves the selection from 2 to 1.
            Assert.False(pages[1].Option.gameObject.activeSelf);
            Assert.Equal(new[] { false, true, false }, Shown(tabControl));
            tabControl.ShowTabPage(2);
            Assert.True(pages[1].Option.gameObject.activeSelf);
            // Showing reactivates the option but leaves it unselected, and raises no event.
            Assert.False(pages[1].Option.isOn);
            Assert.Equal(new[] { false, true, false }, Shown(tabControl));

            // Adds at the end raise no selection event; only the click, the insert before the
            // selection, the explicit set and the hide do.
            Assert.Equal(new[]
            {
                "will add 1", "added 1", "will add 2", "added 2", "selected 2", "will add 1", "selected 3",
                "added 1", "selected 2", "will remove 3", "removed 2", "selected 1"
            }, log);
            // With three pages the valid indexes are 0 to 2.
            Assert.Throws<ArgumentOutOfRangeException>(() => tabControl.CurrentSelectedIndex = 3);
        }

        [Fact]
        public void PagesAddedOrRemovedAtTheSelectedIndexLeaveOneContainerShown()
        {
            var tabControl = Create();
            var selected = new List<int>();
            // Each selection change is recorded by index; the list is checked at the end as 0, 0,
            // 2, 1, 0.
            tabControl.OnValueChanged.AddListener(selected.Add);
            var first = tabControl.TabPageList[0];

            // Inserted at the selected index, the new page is shown in place of the one it pushes.
            tabControl.AddTabPage(0);
            // The selection stays at 0 and its event still fires with 0, now for the new page.
            Assert.Equal(new[] { true, false, false, false }, Shown(tabControl));
            Assert.False(first.Option.isOn);

            // Removing the selected first page shows the next first page.
            tabControl.RemoveTabPage(0);
            // Removing the new page puts first back at 0; the selection stays 0 and the event
            // fires again with 0.
            Assert.Same(first, tabControl.TabPageList[0]);
            Assert.Equal(new[] { true, false, false }, Shown(tabControl));
            Assert.True(first.Option.isOn);

            // Removing a page before the selected one moves the selection forward with its page.
            tabControl.CurrentSelectedIndex = 2;
            tabControl.RemoveTabPage(0);
            Assert.Equal(1, tabControl.CurrentSelectedIndex);
            Assert.Equal(new[] { false, true }, Shown(tabControl));

            // Removing the selected last page leaves the page before it selected, index 0, which
            // is the last event recorded.
            tabControl.RemoveTabPage(1);
            Assert.Equal(new[] { true }, Shown(tabControl));
            Assert.Equal(new[] { 0, 0, 2, 1, 0 }, selected);
            // With one page left, neither removing nor hiding it is allowed.
            Assert.Throws<NotSupportedException>(() => tabControl.RemoveTabPage());
            Assert.Throws<NotSupportedException>(() => tabControl.HideTabPage(0));
        }

        [Fact]
        public void DirectionPositionAndSpacingLayTheStripOut()
        {
            var tabControl = Create();
            var options = tabControl.TabPageList.Select(p => Rect(p.Option)).ToList();
            // Spacing 5 puts left edges at 0, 105 and 210; at the bottom the 40-high strip takes y
            // 0 to 40 across the full 304 and the containers fill the 160 above.
            tabControl.OptionSpacing = 5;
            tabControl.HorizontalPosition = HorizontalPosition.Bottom;
            Engine.RunFrames(1);
            Assert.Equal(new[] { 0f, 105f, 210f }, options.Select(o => o.offsetMin.x));
            Assert.Equal(new Rect(0, 0, 304, 40), Place(Rect(tabControl, "OptionContainer")));
            Assert.Equal(new Rect(0, 40, 304, 160), Place(Rect(tabControl, "Containers")));

            // A vertical strip stacks the flipped options downwards, beside the containers.
            tabControl.Direction = Direction.Vertical;
            // Once vertical, setting the horizontal position throws, so it has to be set while the
            // strip is horizontal.
            Assert.Throws<NotSupportedException>(() => tabControl.HorizontalPosition = HorizontalPosition.Top);
            var optionRoot = tabControl.transform.Find("OptionContainer/Viewport/Option");
            // Switching direction swaps the layout group on the option root, and the vertical
            // group does not stretch children in height, so options keep their own height.
            Assert.Null(optionRoot.GetComponent<HorizontalLayoutGroup>());
            Assert.False(optionRoot.GetComponent<VerticalLayoutGroup>().childForceExpandHeight);
            tabControl.VerticalPosition = VerticalPosition.Right;
            Engine.RunFrames(1);
            // Flipped, each option is 40 x 100, so with spacing 5 the top edges step down by 105;
            // on the right the strip takes x 264 to 304 and the containers the 264 to its left.
            Assert.Equal(new[] { 0f, -105f, -210f }, options.Select(o => o.offsetMax.y));
            Assert.Equal(new Vector2(40, 100), options[0].rect.size);
            Assert.Equal(new Rect(264, 0, 40, 200), Place(Rect(tabControl, "OptionContainer")));
            Assert.Equal(new Rect(0, 0, 264, 200), Place(Rect(tabControl, "Containers")));

            // Back to horizontal, the options return to 100 x 40 and to the same left edges.
            tabControl.Direction = Direction.Horizontal;
            Engine.RunFrames(1);
            Assert.Equal(new[] { 0f, 105f, 210f }, options.Select(o => o.offsetMin.x));
            Assert.Equal(new Vector2(100, 40), options[0].rect.size);
        }

        [Fact]
        public void PagesHiddenWhileTheControlIsInactiveStayHidden()
        {
            var tabControl = Create();
            var pages = tabControl.TabPageList.ToList();
            // The hides are made while the control is inactive; on reactivation the hidden options
            // stay inactive and, as both 1 and the selected 2 are hidden, the selection falls to
            // 0, the nearest earlier visible page.
            tabControl.CurrentSelectedIndex = 2;
            tabControl.gameObject.SetActive(false);
            tabControl.HideTabPage(1);
            tabControl.HideTabPage(2);
            tabControl.gameObject.SetActive(true);
            Assert.Equal(new[] { true, false, false }, pages.Select(p => p.Option.gameObject.activeSelf));
            Assert.Equal(0, tabControl.CurrentSelectedIndex);
            Assert.Equal(new[] { true, false, false }, Shown(tabControl));
        }

        [Fact]
        public void HandBuiltTabControlWithoutNavigationTakesADirection()
        {
            // The control is built on a bare root instead of by the creator, so it has no
            // navigation child; Initialize is called before the direction or any page is set.
            var tabControl = UICreator.CreateUIElementRoot("TabControl", TabControlDefine.TabControlSize)
                .AddComponent<TabControl>();
            tabControl.Initialize();
            tabControl.Direction = Direction.Vertical;
            tabControl.AddTabPage();
            Engine.RunFrames(1);
            // With no vertical position set, the strip sits on the left: x 0, 40 wide and the full
            // 200 high.
            Assert.Equal(new Rect(0, 0, 40, 200), Place(Rect(tabControl, "OptionContainer")));
            Assert.Equal(new Vector2(40, 100), Rect(tabControl.TabPageList[0].Option).rect.size);
        }

        // The rect's place in the 304 x 200 tab control, from its lower left corner.
        private static Rect Place(RectTransform rect)
        {
            // Adding half of 304 x 200 moves the origin from the control's centre to its corner: a
            // rect whose localPosition plus rect.min is (-152, -100) starts at (0, 0).
            return new Rect((Vector2)rect.localPosition + rect.rect.min + new Vector2(152, 100), rect.rect.size);
        }

        [Fact]
        public void OptionsGrowTheControlOrReportTheOverflowAndShowTheNavigation()
        {
            var tabControl = Create();
            var navigation = tabControl.transform.Find("OptionContainer/Viewport/Navigation").gameObject;
            // Three options fill 3 x 100 + 2 x 2 = 304, the strip's full width, so the navigation
            // starts hidden.
            Assert.False(navigation.activeSelf);
            var overflow = new List<bool>();
            tabControl.OnNavigationStatusChanged.AddListener(overflow.Add);
            tabControl.AddTabPage();
            // A fourth option makes 406; the status event may fire more than once, so only its
            // distinct values are checked, all true.
            Assert.Equal(new[] { true }, overflow.Distinct());
            Assert.True(navigation.activeSelf);
            Engine.RunFrames(1);

            // The 406-wide strip hides 102, so a step of 0.1 moves it 10.2; it stops at its start.
            var strip = Rect(tabControl, "OptionContainer/Viewport/Option");
            Pointer.Click(navigation.transform.Find("Previous").gameObject);
            Assert.Equal(0f, strip.anchoredPosition.x);
            Pointer.Click(navigation.transform.Find("Next").gameObject);
            // The third argument compares to 3 decimal places, since 0.1 x 102 is not exact in
            // float.
            Assert.Equal(-10.2f, strip.anchoredPosition.x, 3);
            Pointer.Click(navigation.transform.Find("Previous").gameObject);
            Assert.Equal(0f, strip.anchoredPosition.x, 3);

            // Once the rest fit, the navigation hides again.
            tabControl.RemoveTabPage();
            Assert.False(navigation.activeSelf);
            tabControl.AddTabPage();

            // Growing follows the strip only, also when an option widens with its label.
            tabControl.AutoExpandTabcontrolSize = true;
            tabControl.AddTabPage();
            tabControl.AddTabPage();
            // With six options the strip is 6 x 100 + 5 x 2 = 610 wide, and the control takes that
            // width while its height stays 200.
            Assert.Equal(new Vector2(610, 200), Rect(tabControl).sizeDelta);
            tabControl.TabPageList[0].OptionText.text = new string('x', 20);
            Engine.RunFrames(2);
            // The 20-character label widens the first option by 60, so the control grows from 610
            // to 670.
            Assert.Equal(new Vector2(670, 200), Rect(tabControl).sizeDelta);
        }
    }
}
