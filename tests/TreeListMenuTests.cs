/*
 * Builds a tree, a list, a table view, a menu and a folder panel from their creators or by hand,
 * and checks the rows, layout sizes and positions, skin sprites, click events, and add, remove and
 * clear behaviour of each. The tree fact reads each visible row as a string of its kind letter,
 * text and position. The Sprite helper reads the sprite name of the Image at a path under a root,
 * and the facts use it to check the skins.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using UiList = MeldeLor.UI.List.List;

namespace MeldeLor.Tests
{
    public class TreeListMenuTests
    {
        public TreeListMenuTests()
        {
            Engine.Reset();
        }

        [Fact]
        public void TreeShowsOneIndentedRowPerVisibleNodeAndCollapsesExpandsSelects()
        {
            var go = new TreeCreator().Create();
            new TreeLocalSkinSuite().Apply(go);
            Engine.RunFrames(1);
            var tree = go.GetComponent<Tree>();
            var content = (RectTransform)go.transform.Find("Scroll View/Viewport/Content");
            var a = new TreeNode<object>("A") { Name = "A" };
            var a1 = new TreeNode<object>("A1") { Name = "A1" };
            // Builds A > A1 > A11, plus B at the root; a null parent adds a root node.
            tree.AddChild(null, a);
            tree.AddChild(a, a1);
            tree.AddChild(a1, new TreeNode<object>("A11") { Name = "A11" });
            tree.AddChild(null, new TreeNode<object>("B") { Name = "B" });
            Engine.RunFrames(1);

            // Each row is the first letter of the item object's name, its text and its frame
            // position; adding 0 turns -0 into 0, so the top row prints "0".
            string Rows() => string.Join(" ", Enumerable.Range(0, content.childCount).Select(i =>
            {
                var frame = (RectTransform)content.GetChild(i);
                var item = frame.GetChild(0);
                var p = frame.anchoredPosition;
                return $"{item.name[0]}{item.Find("Text").GetComponent<Text>().text}@{p.x},{p.y + 0}";
            }));
            // Each level indents by 15 (32, 47, 62) and rows sit 25 apart (0, -25, -50, -75).
            Assert.Equal("RA@32,0 NA1@47,-25 LA11@62,-50 RB@32,-75", Rows());
            Assert.Equal(-300f, content.offsetMin.y);
            Assert.Equal("树状目录_面板_选择列表", Sprite(go, "Scroll View"));
            Assert.Equal("图标_向下_纯色_16px", tree.ExpandedSprite.name);
            Assert.Equal("图标_向右_纯色_16px", Sprite(content.GetChild(0).GetChild(0).gameObject, "Expander/Collapsed"));

            // Kept to check that collapsing and expanding reuse the same frame objects.
            var frames = Enumerable.Range(0, 4).Select(i => content.GetChild(i).gameObject).ToList();
            TreeItem selected = null;
            tree.SelectedEvent.AddListener(i => selected = i);
            // Collapsing A hides A1 and A11 and moves B up to -25; the spare fourth frame is
            // deactivated, not destroyed.
            Pointer.Click(content.GetChild(0).GetChild(0).Find("Expander/Expanded").gameObject);
            Assert.False(a.IsExpanded);
            Assert.Equal("RA@32,0 RB@32,-25", Rows());
            Assert.False(frames[3].activeSelf);

            Pointer.Click(content.GetChild(0).GetChild(0).Find("Expander/Collapsed").gameObject);
            Assert.Equal("RA@32,0 NA1@47,-25 LA11@62,-50 RB@32,-75", Rows());
            // Expanding restores the layout using the same four frames in the same order.
            Assert.Equal(frames, Enumerable.Range(0, 4).Select(i => content.GetChild(i).gameObject));

            Pointer.Click(content.GetChild(1).GetChild(0).gameObject);
            // The selected TreeItem maps back to its node a1 through GetTreeViewData.
            Assert.Same(a1, tree.GetTreeViewData(selected));

            // Removing A1 drops its child A11 with it.
            tree.RemoveChild(a, a1);
            Assert.Equal("RA@32,0 RB@32,-25", Rows());
        }

        private static string Sprite(GameObject root, string path = null)
        {
            var t = path == null ? root.transform : root.transform.Find(path);
            // An Image without a sprite gives a null name.
            return t.GetComponent<Image>().sprite?.name;
        }

        [Fact]
        public void ListAddsRemovesAndStylesSkinnedItemsThatReportClicks()
        {
            var go = new MeldeLor.UI.List.ListCreator().Create();
            var list = go.GetComponent<UiList>();
            var content = go.transform.Find("Viewport/Content");
            var items = Enumerable.Range(0, 4).Select(i => list.AddOneListItem()).ToList();
            Engine.RunFrames(1);
            Assert.Equal(4, content.childCount);
            Assert.False(go.GetComponent<ScrollRect>().horizontal);

            // Lists which of these parts of the last item are active; the default style shows Icon
            // and Text/Content.
            string Parts() => string.Join(",", new[] { "Icon", "Head", "Text/Content", "Text/Title" }
                .Where(p => items[3].transform.Find(p).gameObject.activeSelf));
            Assert.Equal("Icon,Text/Content", Parts());
            var shown = new Dictionary<UiList.Style, string>();
            foreach (var style in new[] { UiList.Style.OnlyText, UiList.Style.HeadText, UiList.Style.TitleText })
            {
                list.CurrentStyle = style;
                shown[style] = Parts();
            }
            Assert.Equal("Text/Content", shown[UiList.Style.OnlyText]);
            Assert.Equal("Head,Text/Content", shown[UiList.Style.HeadText]);
            Assert.Equal("Icon,Text/Content,Text/Title", shown[UiList.Style.TitleText]);
            list.Spacing = 4;
            // Spacing is passed on to the content's VerticalLayoutGroup.
            Assert.Equal(4, content.GetComponent<VerticalLayoutGroup>().spacing);

            Assert.Equal("列表_面板_矩形_normal", Sprite(items[0]));
            Assert.Equal("列表_面板_矩形_highlighted", items[0].GetComponent<Button>().spriteState.pressedSprite.name);
            Assert.Equal("图标_头像_蓝_32px", Sprite(items[0], "Head"));

            int clicks = 0;
            items[1].GetComponent<MeldeLor.UI.List.ListItem>().OnClickedEvent.AddListener(() => clicks++);
            Pointer.Click(items[1]);
            Assert.Equal(1, clicks);

            // Removing index 1 drops items[1], and RemoveOneListItem then drops the last item,
            // items[3], which leaves items[0] and items[2].
            list.RemoveChildItemList(1);
            list.RemoveOneListItem();
            Assert.Equal(new[] { items[0], items[2] }, Enumerable.Range(0, 2).Select(i => content.GetChild(i).gameObject));
            // Clearing empties both the hierarchy and ItemList.
            list.ClearChildItemes();
            Assert.Equal(0, content.childCount);
            Assert.Empty(list.ItemList);
        }

        [Fact]
        public void TableViewPutsHeadersAndRowsUnderRootAndRemovesThemFromScreen()
        {
            var go = new TableViewCreator().Create();
            var table = go.GetComponent<TableView>();
            var root = go.transform.Find("Root");
            Assert.True(table.Headers.Add(new HeaderItem { Name = "h", Text = "Name" }));
            // Get(Vector2.zero) returns header "h", which is already present, so Add refuses it
            // and returns false.
            Assert.False(table.Headers.Add(table.Headers.Get(Vector2.zero)));
            Assert.True(table.Headers.Add(new HeaderItem { Name = "q", Text = "Qty" }));
            var rows = new[] { "x", "y", "z" }.Select(t =>
            {
                var r = new Row();
                r.Add(new RowItem { Name = "c", Text = t });
                table.Items.Add(r);
                return r;
            }).ToList();
            // Adding rows[0] a second time adds no row, which is why Cells still reads "x,y,z".
            table.Items.Add(rows[0]);
            Engine.RunFrames(1);

            Assert.Equal("Name", root.Find("Header/h").GetComponentInChildren<Text>().text);
            Assert.NotNull(root.Find("Header/h").GetComponent<Button>());
            // Child 0 of root is the header, so only children from 1 on are read as rows.
            string Cells() => string.Join(",", Enumerable.Range(1, root.childCount - 1)
                .Select(i => root.GetChild(i).Find("c").GetChild(0).GetComponent<Text>().text));
            Assert.Equal("x,y,z", Cells());
            Assert.Equal(30, root.GetChild(1).GetComponent<LayoutElement>().preferredHeight);

            // Removing row 1 drops "y", and z moves to index 1.
            table.Items.Remove(1);
            Engine.RunFrames(1);
            Assert.Equal("x,z", Cells());
            Assert.Same(rows[2], table.Items.Get(1));
            Assert.Throws<System.ArgumentNullException>(() => table.Items.Add(null));
            var header = root.Find("Header");
            // Vector2.right, (1, 0), picks the second header "q", which leaves only "h".
            table.Headers.Remove(Vector2.right);
            Engine.RunFrames(1);
            Assert.Equal((1, 1, "h"), (table.Headers.Count, header.childCount, header.GetChild(0).name));
            table.Headers.Clear();
            Engine.RunFrames(1);
            Assert.Equal(0, header.childCount);

            // Disabling the header hides only the Header object, not root.
            table.IsHeaderEnabled = false;
            Assert.False(root.Find("Header").gameObject.activeSelf);
            Assert.True(root.gameObject.activeSelf);
        }

        [Fact]
        public void MenuSizesItsBarAndOpensOneSkinnedSubmenuAtATime()
        {
            var go = new MenuCreator().Create();
            var menu = go.GetComponent<Menu>();
            var bar = (RectTransform)go.transform;
            // Three 94×30 entries side by side give 282×30; stacked vertically they give 94×90,
            // and the layout group component is swapped to match.
            for (int i = 0; i < 3; i++) menu.AddChildMenu();
            Assert.Equal(new Vector2(282, 30), bar.sizeDelta);
            menu.CurrentLayoutType = LayoutType.VerticalRight;
            Assert.Equal(new Vector2(94, 90), bar.sizeDelta);
            Assert.NotNull(go.GetComponent<VerticalLayoutGroup>());
            Assert.Null(go.GetComponent<HorizontalLayoutGroup>());
            menu.CurrentLayoutType = LayoutType.HorizontalRight;
            menu.RemoveChildMenu();
            // Two entries remain: 2 × 94 = 188.
            Assert.Equal(new Vector2(188, 30), bar.sizeDelta);

            var entries = menu.MenuChildList;
            entries[0].AddChildMenu();
            entries[0].AddChildMenu();
            entries[0].AddChildMenu();
            // Three are added and one removed, so entry 0 has two subitems.
            entries[0].RemoveChildMenu();
            entries[1].AddChildMenu();
            Engine.RunFrames(1);
            var sub0 = (RectTransform)entries[0].transform.Find("ChildMenu");
            var sub1 = entries[1].transform.Find("ChildMenu").gameObject;
            // Two 30-high subitems stack to 60, and the submenu opens below its bar entry at (0,
            // -30).
            Assert.Equal(new Vector2(94, 60), sub0.sizeDelta);
            Assert.Equal(new Vector2(0, -30), sub0.anchoredPosition);
            // A submenu of a subitem opens to the right, at (94, 0).
            Assert.Equal(new Vector2(94, 0), ((RectTransform)entries[0].Children[0].transform.Find("ChildMenu")).anchoredPosition);

            // Opening entry 0 whitens its text and shows its selected image.
            Pointer.Click(entries[0].transform.Find("Button").gameObject);
            Assert.True(sub0.gameObject.activeSelf);
            Assert.False(sub1.activeSelf);
            Assert.Equal(Color.white, entries[0].transform.Find("Button/Text").GetComponent<Text>().color);
            Assert.Equal(1, entries[0].transform.Find("Button/SelectedImage").GetComponent<Image>().color.a);
            // Only one submenu is open at a time: opening entry 1's closes entry 0's and clears
            // its selected image.
            Pointer.Click(entries[1].transform.Find("Button").gameObject);
            Assert.True(sub1.activeSelf);
            Assert.False(sub0.gameObject.activeSelf);
            Assert.Equal(0, entries[0].transform.Find("Button/SelectedImage").GetComponent<Image>().color.a);

            int clicks = 0;
            var leaf = entries[0].Children[1];
            leaf.OnClickEvent.AddListener(() => clicks++);
            // Entry 0 is reopened first so its second subitem can be clicked; the leaf's event
            // then fires once.
            Pointer.Click(entries[0].transform.Find("Button").gameObject);
            Pointer.Click(leaf.transform.Find("Button").gameObject);
            Assert.Equal(1, clicks);

            foreach (var e in new[] { entries[1], leaf })
            {
                // A top entry and a subitem share the same skin sprites.
                Assert.Equal("导航菜单_面板_normal", Sprite(e.gameObject, "Button"));
                Assert.Equal("导航菜单_面板_selected", Sprite(e.gameObject, "Button/SelectedImage"));
                Assert.Equal("图标_向下箭头_normal_16px", Sprite(e.gameObject, "Button/ArrowImage"));
            }
        }

        [Fact]
        public void FolderPanelTitlesItemsAndTogglesEachSectionOncePerClick()
        {
            var panel = new GameObject("Panel", typeof(RectTransform));
            var container = new GameObject("Container", typeof(Image), typeof(VerticalLayoutGroup), typeof(ContentSizeFitter));
            container.transform.SetParent(panel.transform);
            var folder = panel.AddComponent<FolderPanel>();
            // Both sprites are set before the first frame; the title icon shows the open one while
            // the section is open and the close one while it is folded.
            folder._titleIconOpen = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            folder._titleIconClose = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            Engine.RunFrames(1);

            var item = new GameObject("Section1", typeof(LayoutElement), typeof(VerticalLayoutGroup));
            var title = DefaultControls.CreateButton(new DefaultControls.Resources());
            title.name = "TitleButton";
            new GameObject("Image", typeof(Image)).transform.SetParent(title.transform);
            title.transform.SetParent(item.transform);
            var body = new GameObject("Content", typeof(RectTransform));
            body.transform.SetParent(item.transform);
            // The bare Content object is refused with ArgumentNullException, while the whole
            // section is accepted.
            Assert.Throws<System.ArgumentNullException>(() => folder.AddItemToInspector(body));
            // Adding moves the section under Container, titles its button with the section's name
            // and shows the open icon.
            folder.AddItemToInspector(item);
            Assert.Same(container.transform, item.transform.parent);
            Assert.Equal("Section1", title.GetComponentInChildren<Text>().text);
            var icon = title.transform.Find("Image").GetComponent<Image>();
            Assert.Same(folder._titleIconOpen, icon.sprite);

            // Calling RefreshInspectorData between clicks still leaves each click toggling the
            // section exactly once: closed, open, then closed.
            Pointer.Click(title);
            folder.RefreshInspectorData();
            Assert.False(body.activeSelf);
            Assert.Same(folder._titleIconClose, icon.sprite);
            folder.RefreshInspectorData();
            Pointer.Click(title);
            Assert.True(body.activeSelf);
            Assert.Same(folder._titleIconOpen, icon.sprite);
            Pointer.Click(title);
            Assert.False(body.activeSelf);
        }
    }
}
