/*
 * Exercises the card widgets through their creators: each test builds a GameObject tree with a
 * creator, changes properties on the component it gets, and checks the child names, sizes,
 * offsets, sprites and toggle states that result. Card and list property setters rebuild or
 * restyle the tree within the same call. The list's own size and the scroll grid's size settle
 * only during a frame, so those checks come after Engine.RunFrames. xUnit builds a new instance
 * for each test, so the constructor's Engine.Reset runs before every test.
 */
#pragma warning disable CS0612 // the scroll grid marks its item methods obsolete, yet they are how it is used
using System.Linq;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class CardTests
    {
        public CardTests()
        {
            Engine.Reset();
        }

        /// <summary>
        /// Joins the names of t's direct children in sibling order, so a missing, extra or
        /// reordered child changes the string being compared.
        /// </summary>
        private static string Names(Transform t)
        {
            return string.Join(",", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name));
        }

        /// <summary>
        /// A missing path, Image or sprite throws at the lookup, which fails the test there rather
        /// than at the comparison.
        /// </summary>
        private static string SpriteName(GameObject card, string path)
        {
            return card.transform.Find(path).GetComponent<Image>().sprite.name;
        }

        [Fact]
        public void CardCreatorsBuildTheirCardsAndEachStyleRebuildsIt()
        {
            var go = new CardCreator().Create();
            var card = go.GetComponent<Card>();
            var rt = (RectTransform)go.transform;
            var container = go.transform.Find("Container");
            Assert.Equal("Image,LeftButton,RightButton,TextBg,CornerImage", Names(container));
            Assert.Equal(new Vector2(160, 130), rt.sizeDelta);
            var target = (RectTransform)go.transform.Find("Toggle Target");
            var checkmark = (RectTransform)go.transform.Find("Toggle Checkmark");
            // The toggle target and checkmark start 4 units outside the card on each side:
            // offsetMin (-4,-4) and offsetMax (4,4).
            Assert.Equal(new Vector2(-4, -4), target.offsetMin);
            Assert.Equal(new Vector2(4, 4), checkmark.offsetMax);

            // Each border replaces the 4 on its own side only: LeftBorder 10 sets offsetMin.x to
            // -10 and TopBorder 6 sets offsetMax.y to 6, while the bottom stays at -4 and the
            // right at 4.
            card.LeftBorder = 10;
            card.TopBorder = 6;
            Assert.Equal(new Vector2(-10, -4), target.offsetMin);
            Assert.Equal(new Vector2(-10, -4), checkmark.offsetMin);
            Assert.Equal(new Vector2(4, 6), target.offsetMax);

            // The style setter rebuilds the container's children and resizes the card in the same
            // call, so no frame is needed; Audio adds RightBg and DownloadButton.
            card.CardStyle = Card.Style.Audio;
            Assert.Equal(new Vector2(300, 60), rt.sizeDelta);
            Assert.Equal("Image,RightBg,LeftButton,RightButton,TextBg,DownloadButton,CornerImage", Names(container));
            Assert.Equal(new Vector3(-99.5f, 0, 0), ((RectTransform)container.Find("Image")).anchoredPosition3D);

            card.CardStyle = Card.Style.BigImage;
            Assert.Equal(new Vector2(160, 100), rt.sizeDelta);
            Assert.Equal("Image,TextBg", Names(container));
            Assert.Equal(new Vector3(0, -35, 0), container.Find("TextBg").localPosition);

            // The card is a toggle whose checkmark shows while it is on.
            Pointer.Click(go);
            // One click leaves isOn false, so a lone card starts out on.
            Assert.False(go.GetComponent<Toggle>().isOn);
            Assert.Equal(0, checkmark.GetComponent<Image>().color.a);

            // Each style's own creator builds its card into a new container.
            var audio = new AudioCardCreator().Create();
            Assert.Equal(new Vector2(300, 60), ((RectTransform)audio.transform).sizeDelta);
            Assert.Equal("Image,RightBg,LeftButton,RightButton,TextBg,DownloadButton,CornerImage",
                Names(audio.transform.Find("Container")));
            Assert.Equal("BigImageCard", new BigImageCardCreator().Create().name);
            Assert.Equal("CornerImage", CardUtils.GetCorner(new ResourcesCardCreator().Create()).name);
            var baseCard = new BaseCardCreator().Create();
            // The base card puts TextBg at the same y of -35 as the BigImage style.
            Assert.Equal(new Vector3(0, -35, 0), baseCard.transform.Find("Container/TextBg").localPosition);
        }

        [Fact]
        public void CardSkinSuiteDressesTheCurrentStyle()
        {
            var go = new CardCreator().Create();
            var card = go.GetComponent<Card>();
            var suite = new CardLocalSkinSuite();
            // Assigning SkinSuite applies its sprites at once to the children of the current
            // style.
            card.SkinSuite = suite;
            Assert.Equal("卡片_面板_角标", SpriteName(go, "Container/CornerImage"));
            Assert.Equal("卡片_面板_标题栏_normal", SpriteName(go, "Container/TextBg"));

            // A style change reapplies the suite to the rebuilt children, including RightBg and
            // DownloadButton, which the default style lacks.
            card.CardStyle = Card.Style.Audio;
            Assert.Equal("卡片_面板_底板_normal", SpriteName(go, "Container/RightBg"));
            Assert.Equal("图标_下载_纯色_32px", SpriteName(go, "Container/DownloadButton"));
            Assert.Equal(0, go.transform.Find("Container/LeftButton").GetComponent<Image>().color.a);

            card.CardStyle = Card.Style.BigImage;
            Assert.Equal("卡片_面板_标题栏_normal", SpriteName(go, "Container/TextBg"));
            // Editing the suite's define does not reach the card by itself; the selected title
            // sprite appears only after RefreshSkin.
            suite.CardSkinDefine.TitleNormal = "卡片_面板_标题栏_selected";
            card.RefreshSkin();
            Assert.Equal("卡片_面板_标题栏_selected", SpriteName(go, "Container/TextBg"));
        }

        [Fact]
        public void CardListKeepsRowTimesColCardsInItsGrid()
        {
            var go = new CardListCreator().Create();
            var list = go.GetComponent<CardList>();
            var grid = go.GetComponent<GridLayoutGroup>();
            // Row and Col start at 0, so a fresh list holds no card.
            Assert.Equal(0, list.Count);

            // Count is Row times Col, here 2 x 3 = 6 cards, each a direct child of the list;
            // constraintCount follows Col and cellSize follows the style's card size.
            list.Col = 3;
            list.Row = 2;
            Assert.Equal(6, list.Count);
            Assert.Equal(6, go.transform.childCount);
            Assert.Equal(3, grid.constraintCount);
            Assert.Equal(new Vector2(160, 130), grid.cellSize);
            // The cards share the list's ToggleGroup, so one is on at a time.
            Assert.Same(list.Get(5), Assert.Single(list.Cards, c => c.GetComponent<Toggle>().isOn));
            // Index 5, the last card made, starts out on; clicking index 2 moves the single on
            // state to that card.
            Pointer.Click(list.Get(2).gameObject);
            Assert.Same(list.Get(2), Assert.Single(list.Cards, c => c.GetComponent<Toggle>().isOn));

            list.CardStyle = Card.Style.Audio;
            Assert.Equal(new Vector2(300, 60), grid.cellSize);
            Assert.All(list.Cards, c => Assert.Equal(Card.Style.Audio, c.CardStyle));
            Assert.Equal(new Vector2(300, 60), ((RectTransform)list.Get(5).transform).sizeDelta);
            // The list's own size updates only after a frame: 3 columns x 300 = 900 wide and 2
            // rows x 60 = 120 high.
            Engine.RunFrames(1);
            Assert.Equal(new Vector2(900, 120), ((RectTransform)go.transform).sizeDelta);

            // InsertCard places the card at the given sibling index with the list's current style;
            // AddCard appends one, making 8, and RemoveCard brings the count back to 7.
            var inserted = list.InsertCard(0);
            Assert.Equal(0, inserted.transform.GetSiblingIndex());
            Assert.Same(inserted, list.Get(0));
            Assert.Equal(Card.Style.Audio, inserted.CardStyle);
            var added = list.AddCard();
            Assert.Equal(8, list.Count);
            list.RemoveCard(added);
            Assert.Equal(7, go.transform.childCount);

            // Row×Col trims from the end, and both are clamped to 1..50.
            list.Row = 0;
            // Row 0 is raised to 1, so Count becomes 1 x 3 = 3 and the card inserted at index 0 is
            // kept.
            Assert.Equal(1, list.Row);
            Assert.Equal(3, list.Count);
            Assert.Same(inserted, list.Get(0));
            list.Col = 99;
            Assert.Equal(50, list.Count);
        }
    
        [Fact]
        public void ScrollGridViewClonesItsTemplateIntoTheGridOrTakesOneLater()
        {
            var template = UICreator.CreateUIElementRoot("Item", new Vector2(50, 50));
            template.AddComponent<Image>();
            // Create takes the template over: it is deactivated, renamed to TempGameObject, and
            // its 50 x 50 size becomes CellSize.
            var go = new MultiLineColumnScrollViewCreator().Create(template);
            var view = go.GetComponent<MultiLineColumnScrollView>();
            Assert.False(template.activeSelf);
            Assert.Equal("TempGameObject", template.name);
            Assert.Equal(new Vector2(50, 50), view.CellSize);

            // Clones are named from 1 upward and RemoveOneChildItem drops the last one, leaving 1
            // to 4; the clones are active even though the template is not.
            for (var i = 0; i < 5; i++)
                view.AddOneChildItem();
            view.RemoveOneChildItem();
            Assert.Equal("1,2,3,4", Names(view.ContentRoot));
            Assert.True(view.ContentRoot.GetChild(0).gameObject.activeSelf);
            Assert.Same(view.ContentRoot, go.transform.Find("Scroll View/Viewport/Content"));

            // Auto fits the view to its content and turns scrolling off: 4 cells in 2 fixed
            // columns give 100 x 100.
            view.Constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            view.ConstraintCount = 2;
            view.ScrollGridViewType = ScrollGridViewType.Auto;
            Assert.Equal(new Vector2(100, 100), ((RectTransform)go.transform).sizeDelta);
            var scrollRect = go.GetComponentInChildren<ScrollRect>();
            Assert.False(scrollRect.horizontal);
            Assert.False(scrollRect.vertical);

            // Spacing, start corner and axis reach the grid's layout; LateUpdate resizes the view.
            view.AddOneChildItem();
            view.Spacing = new Vector2(10, 4);
            view.StartCorner = GridLayoutGroup.Corner.UpperRight;
            view.StartAxis = GridLayoutGroup.Axis.Vertical;
            // Five cells in 2 columns make 3 rows: the width is 2 x 50 + 10 = 110 and the height
            // is 3 x 50 + 2 x 4 = 158.
            Engine.RunFrames(1);
            Assert.Equal(new Vector2(110, 158), ((RectTransform)go.transform).sizeDelta);
            var first = (RectTransform)view.ContentRoot.Find("1");
            var second = (RectTransform)view.ContentRoot.Find("2");
            var fourth = (RectTransform)view.ContentRoot.Find("4");
            Assert.Equal(new Vector2(50, 50), first.sizeDelta);
            // With a vertical start axis, the second cell sits 50 + 4 = 54 below the first, and
            // the fourth begins the next column, which the UpperRight corner places 50 + 10 = 60
            // to the left.
            Assert.Equal(first.localPosition.x, second.localPosition.x);
            Assert.Equal(first.localPosition.y - 54, second.localPosition.y);
            Assert.Equal(first.localPosition.x - 60, fourth.localPosition.x);

            view.ScrollGridViewType = ScrollGridViewType.Manual;
            Assert.True(scrollRect.vertical);

            // Created without a template, the view takes one later.
            view = new MultiLineColumnScrollViewCreator().Create().GetComponent<MultiLineColumnScrollView>();
            // A view made without a template has no items; RefreshTempGameObject supplies one, its
            // 30 x 20 size becomes CellSize, and numbering starts at 1.
            Assert.Equal(0, view.ChildItemList.Count);
            view.RefreshTempGameObject(UICreator.CreateUIElementRoot("Cell", new Vector2(30, 20)));
            Assert.Equal(new Vector2(30, 20), view.CellSize);
            Assert.Equal("1", view.AddOneChildItem().name);
        }
    }
}
