/*
 * Tests the pagination control in each of its styles, the rule that chooses which page numbers and
 * gap markers appear, and the skin suites. It also tests the banner carousel, which uses a
 * pagination for its dots. Cur is zero-based, while the text and numbered styles show pages
 * one-based. Banner checks read each carousel item's position and sprite name, left to right,
 * through Items. Time is driven with RunFrames so that glides and loop steps can be checked at
 * chosen instants. Many checks depend on the state left by the step before.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class PaginationBannerTests
    {
        public PaginationBannerTests() => Engine.Reset();

        static Pagination NewPagination(Pagination.Style style, int amount, List<int> events = null)
        {
            var p = new PaginationCreator().Create().GetComponent<Pagination>();
            p.PageStyle = style;
            p.Amount = amount;
            // The listener is attached after Amount is set, so only changes made by the test are
            // recorded.
            if (events != null) p.OnCurPageChanged.AddListener(events.Add);
            return p;
        }

        static bool Interactable(GameObject button) => button.GetComponent<Button>().interactable;

        [Fact]
        public void NoneStyleClampsItsValuesAndItsArrowsStopAtTheEnds()
        {
            var events = new List<int>();
            var p = NewPagination(Pagination.Style.None, 4, events);
            // In the None style the previous arrow sits 80 left of centre, and it starts disabled
            // on the first page.
            Assert.Equal(new Vector2(-80, 0), p.BtnPre.GetComponent<RectTransform>().anchoredPosition);
            Assert.False(Interactable(p.BtnPre));
            p.DisplayAmount = 7;
            p.Cur = 9;
            // DisplayAmount is capped at Amount (7 to 4), and Cur at Amount - 1 (9 to 3).
            Assert.Equal((4, 3), (p.DisplayAmount, p.Cur));
            Assert.False(Interactable(p.BtnNxt));
            Assert.True(Interactable(p.BtnPre));
            p.Cur = -2;
            p.Amount = -5;
            // Cur -2 clamps to 0. A negative Amount then becomes 0, which forces DisplayAmount to
            // 0 and Cur to -1, so the events are 3, 0, -1.
            Assert.Equal((0, 0, -1), (p.Amount, p.DisplayAmount, p.Cur));
            Assert.Equal(new[] { 3, 0, -1 }, events);
            // The None style has no page display: its arrows move nothing.
            p.Amount = 4;
            p.Cur = 1;
            Pointer.Click(p.BtnNxt);
            Assert.Equal(1, p.Cur);
            Assert.NotNull(p.transform.Find("NoneStyle"));
        }

        [Fact]
        public void TextStyleCountsPagesAndJumpsToATypedPage()
        {
            var events = new List<int>();
            var p = NewPagination(Pagination.Style.Text, 5, events);
            var counter = p.transform.Find("TextStyle/Button");
            var text = counter.GetComponentInChildren<Text>();
            // The counter shows Cur + 1 over Amount.
            Assert.Equal("1/5", text.text);
            Pointer.Click(p.BtnNxt);
            Assert.Equal(("2/5", 1), (text.text, p.Cur));
            Assert.Equal(new[] { 1 }, events);

            // Clicking the counter hides it and shows an input prefilled with the current
            // one-based page.
            Pointer.Click(counter.gameObject);
            var input = p.GetComponentInChildren<InputField>();
            Assert.False(counter.gameObject.activeSelf);
            Assert.Equal("2", input.text);
            input.onEndEdit.Invoke("5");
            // Typed page 5 is index 4, the last page, so next becomes disabled.
            Assert.Equal(("5/5", 4), (text.text, p.Cur));
            Assert.True(counter.gameObject.activeSelf);
            Assert.False(Interactable(p.BtnNxt));
            Pointer.Click(p.BtnPre);
            Assert.Equal("4/5", text.text);
            // A page past the end is clamped by the control; text that is not a number gives page 0.
            Pointer.Click(counter.gameObject);
            input.onEndEdit.Invoke("9");
            Assert.Equal("5/5", text.text);
            Pointer.Click(counter.gameObject);
            input.onEndEdit.Invoke("x");
            // Text that does not parse gives index 0, shown as 1/5, and previous becomes disabled.
            Assert.Equal(("1/5", 0), (text.text, p.Cur));
            Assert.False(Interactable(p.BtnPre));
            // Hidden and shown again while the page is being typed, it still takes the page.
            Pointer.Click(counter.gameObject);
            p.gameObject.SetActive(false);
            p.gameObject.SetActive(true);
            // Hiding and showing the control during an edit does not drop the pending page.
            input.onEndEdit.Invoke("3");
            Assert.Equal(("3/5", 2), (text.text, p.Cur));
        }

        [Fact]
        public void ImageAndTextStyleShowsNumberedPagesWithMarkers()
        {
            var p = NewPagination(Pagination.Style.ImageAndText, 20);
            p.DisplayAmount = 5;
            p.Cur = 10;
            var style = p.transform.Find("ImageTextStyle");
            string Shown() => string.Join(",", Enumerable.Range(0, style.childCount).Select(style.GetChild)
                .Where(c => c.gameObject.activeSelf)
                .Select(c => c.GetComponent<Toggle>() is Toggle t ? c.GetComponentInChildren<Text>().text + (t.isOn ? "*" : "") : c.name));
            // Shown lists the active children in order: toggles by their label, with * on the one
            // that is on, and other children by name. With 20 pages, 5 displayed and Cur 10 (label
            // 11), pages 9 to 13 surround the current page, and markers stand for the gaps before
            // page 20 and after page 1.
            Assert.Equal("1,Left,9,10,11*,12,13,Right,20", Shown());

            // Child 6 is the toggle labelled 13, so clicking it sets Cur to 12 and recentres the
            // window.
            Pointer.Click(style.GetChild(6).gameObject);
            Assert.Equal(12, p.Cur);
            Assert.Equal("1,Left,11,12,13*,14,15,Right,20", Shown());
            p.Cur = 19;
            // Near the end the right marker goes away and the window widens to reach the last
            // page.
            Assert.Equal("1,Left,14,15,16,17,18,19,20*", Shown());
            Pointer.Click(p.BtnPre);
            Assert.Equal("1,Left,14,15,16,17,18,19*,20", Shown());
            // Up to two pages more than the display shows every page, each with its button.
            p.Amount = 6;
            // Six pages are within two of the display amount of 5, so every page shows and no
            // marker appears.
            Assert.Equal("1,2,3,4,5,6*", Shown());
            Pointer.Click(style.GetChild(0).gameObject);
            Assert.Equal((0, "1*,2,3,4,5,6"), (p.Cur, Shown()));
        }

        [Fact]
        public void PagingRulePlacesMarkersOnlyWhereThereIsAGap()
        {
            var rule = new MorePagingRule();
            var list = new List<int>();
            string Pages(int amount, int display, int cur)
            {
                rule.GetDisplayIndexs(amount, display, cur, list);
                return string.Join(",", list);
            }

            // Indices are zero-based, with -1 for the left marker and -2 for the right. For 20
            // pages, display 5 and current 10, the window 8 to 12 centres on 10, between the first
            // and last pages.
            Assert.Equal("0,-1,8,9,10,11,12,-2,19", Pages(20, 5, 10));
            // While the window would nearly touch page 0 (current 0 to 4), pages 0 to 6 show with
            // no left marker; at current 5 the gap before 3 brings the marker back.
            Assert.Equal("0,1,2,3,4,5,6,-2,19", Pages(20, 5, 0));
            Assert.Equal("0,1,2,3,4,5,6,-2,19", Pages(20, 5, 4));
            Assert.Equal("0,-1,3,4,5,6,7,-2,19", Pages(20, 5, 5));
            Assert.Equal("0,-1,13,14,15,16,17,18,19", Pages(20, 5, 19));
            // An even display of 4 puts current 10 second in the window 9 to 12.
            Assert.Equal("0,-1,9,10,11,12,-2,19", Pages(20, 4, 10));
            Assert.Equal("0,1,2,3,4,-2,8", Pages(9, 5, 2));
            Assert.Equal("0,-1,4,5,6,7,8", Pages(9, 5, 6));
            // Seven pages are within two of the display amount of 5, so all show, as do the three
            // pages that are fewer than it.
            Assert.Equal("0,1,2,3,4,5,6", Pages(7, 5, 6));
            Assert.Equal("0,1,2", Pages(3, 5, 0));
        }

        [Fact]
        public void ImageStyleStepsItsDotsThroughTheScrollView()
        {
            var p = NewPagination(Pagination.Style.Image, 10);
            p.DisplayAmount = 4;
            p.Spacing = 2;
            var content = p.transform.Find("ImageStyle/Scroll View/Viewport/Content");
            var dots = content.GetComponentsInChildren<Toggle>();
            Assert.Equal(10, dots.Length);
            Assert.True(dots[0].isOn);
            // The view fits the 4 displayed dots: 4 × 20 + 3 gaps × 2 = 86 wide.
            Assert.Equal(new Vector2(86, 20), p.transform.Find("ImageStyle").GetComponent<RectTransform>().sizeDelta);

            Pointer.Click(p.BtnNxt);
            // In the Image style next jumps a whole block of DisplayAmount, from 0 to 4.
            Assert.Equal(4, p.Cur);
            Assert.True(dots[4].isOn && !dots[0].isOn);
            var rect = content.GetComponent<RectTransform>();
            Engine.RunFrames(6);
            // The content glides rather than jumps: partway after 6 frames, then settled after 60
            // at -88, which is 4 dots × 22 (20 plus the spacing of 2).
            Assert.InRange(rect.anchoredPosition.x, -87f, -1f);
            Engine.RunFrames(60);
            Assert.Equal(-88, rect.anchoredPosition.x, 3);

            p.Cur = 9;
            Engine.RunFrames(60);
            // For page 9 the scroll stops where the last four dots fill the view: (10 - 4) × 22 =
            // 132.
            Assert.Equal(-132, rect.anchoredPosition.x, 3);
            // Back from the last page jumps a whole block, to the end of the block before.
            p.ToPrePage();
            Engine.RunFrames(60);
            // At -44 = 2 × 22 the view shows dots 2 to 5, with page 5 in its last slot.
            Assert.Equal((5, -44f), (p.Cur, rect.anchoredPosition.x));
            // Dots are toggles, and clicking one selects its page directly.
            Pointer.Click(dots[2].gameObject);
            Assert.Equal(2, p.Cur);
        }

        [Fact]
        public void PaginationSkinDressesTheArrows()
        {
            var p = NewPagination(Pagination.Style.Text, 3);
            new PaginationLocalSkinSuite().Apply(p.gameObject);
            // The skin sets the normal sprite on the arrow image and the disabled sprite in the
            // button's sprite state.
            Assert.Equal("分页_按钮_上一页_纯色_normal", p.BtnPre.GetComponent<Image>().sprite.name);
            Assert.Equal("分页_按钮_下一页_纯色_disabled", p.BtnNxt.GetComponent<Button>().spriteState.disabledSprite.name);
        }

        static List<Sprite> Sprites(int n) => Enumerable.Range(0, n).Select(i =>
        {
            // Each sprite gets its own 4 by 4 texture and a name s0, s1 and so on, so Items can
            // identify it.
            var s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            s.name = "s" + i;
            return s;
        }).ToList();

        // The carousel's items as "x:sprite", left to right.
        static string Items(GameObject banner) => string.Join(" ", banner.GetComponentInChildren<BannerView>()
            .GetComponentsInChildren<BannerItem>().Select(i => (RectTransform)i.transform)
            .Select(r => r.anchoredPosition.x + ":" + r.GetComponent<Image>().sprite?.name));

        [Fact]
        public void BannerFillsItsCarouselDotsAndThumbnailsAndJumps()
        {
            var go = new BannerCreator().Create();
            var banner = go.GetComponent<Banner>();
            var dots = go.GetComponentInChildren<Pagination>();
            // Before any sprites are set, the carousel has one item with no sprite.
            Assert.Equal("0:", Items(go));
            banner.Sprites = Sprites(4);
            Assert.Equal("0:s0", Items(go));
            Assert.Equal(Color.white, go.GetComponentInChildren<BannerItem>().GetComponent<Image>().color);
            Assert.Equal(4, dots.Amount);

            banner.JumpToPage(1);
            Engine.RunFrames(1);
            // JumpToPage moves the dots, and setting dots.Cur or clicking their next arrow moves
            // the banner, each seen after a frame.
            Assert.Equal(("0:s1", 1), (Items(go), dots.Cur));
            dots.Cur = 2;
            Engine.RunFrames(1);
            Assert.Equal("0:s2", Items(go));
            Pointer.Click(dots.BtnNxt);
            Engine.RunFrames(1);
            Assert.Equal(("0:s3", 3), (Items(go), dots.Cur));

            banner.WindowType = Banner.BannerWindowType.Thumb;
            // Thumb mode hides the dots and builds one clickable thumbnail per sprite, in order.
            Assert.False(dots.gameObject.activeSelf);
            var thumbs = go.GetComponentInChildren<ThumbScrollview>();
            Assert.Equal(4, thumbs.Items.Count);
            Assert.Equal("s1", thumbs.Items[1].GetComponent<Image>().sprite.name);
            Pointer.Click(thumbs.Items[1].gameObject);
            Engine.RunFrames(1);
            Assert.Equal(("0:s1", 1), (Items(go), dots.Cur));
            // The hidden dots follow a forward jump and a loop step without pulling the banner back.
            Pointer.Click(thumbs.Items[2].gameObject);
            Engine.RunFrames(1);
            Assert.Equal("0:s2", Items(go));
            go.GetComponentInChildren<BannerView>().LoopStep = 1f;
            banner.LoopPlay = true;
            Engine.RunFrames(75, 0.02f);
            banner.LoopPlay = false;
            banner.WindowType = Banner.BannerWindowType.Single;
            // About 1.5 s of looping moves the banner one sprite, from s2 to s3, and the hidden
            // dots follow to page 3.
            Assert.Equal(("0:s3", 3), (Items(go), dots.Cur));
        }

        [Fact]
        public void BannerShowsMoreItemsInMultiWindowsAndLoops()
        {
            var go = new BannerCreator().Create();
            var banner = go.GetComponent<Banner>();
            var dots = go.GetComponentInChildren<Pagination>();
            banner.Sprites = Sprites(4);
            banner.MultilPageType = Banner.BannerMultilPageType.Five;
            Assert.Equal("0:s0", Items(go));
            banner.WindowType = Banner.BannerWindowType.Multi;
            // Five windows put the current sprite at 0 with two neighbours on each side, 200
            // apart, wrapping over the four sprites so that s2 appears at both ends.
            Assert.Equal("-400:s2 -200:s3 0:s0 200:s1 400:s2", Items(go));
            banner.MultilPageType = Banner.BannerMultilPageType.Three;
            Assert.Equal("-200:s3 0:s0 200:s1", Items(go));

            dots.Cur = 1;
            Engine.RunFrames(2, 0.05f);
            // After 0.1 s the glide to page 1 has shifted every item 100 left; by 0.2 s the window
            // is centred on s1.
            Assert.Equal("-300:s3 -100:s0 100:s1", Items(go));
            Engine.RunFrames(2, 0.05f);
            Assert.Equal("-200:s0 0:s1 200:s2", Items(go));

            go.GetComponentInChildren<BannerView>().LoopStep = 1f;
            banner.LoopPlay = true;
            Engine.RunFrames(45, 0.02f);
            // With a one-second step, Cur is still 1 after 0.9 s and becomes 2 by 1.1 s.
            Assert.Equal(1, dots.Cur);
            Engine.RunFrames(10, 0.02f);
            Assert.Equal(2, dots.Cur);
            Engine.RunFrames(20, 0.02f);
            Assert.Equal("-200:s1 0:s2 200:s3", Items(go));
            // Each step waits a second after the last glide; from the last sprite it wraps to the first.
            Engine.RunFrames(110, 0.02f);
            // The 2.2 s that follow hold two more steps, to 3 and then wrapping to 0.
            Assert.Equal(0, dots.Cur);
            Assert.Equal("-200:s3 0:s0 200:s1", Items(go));

            banner.AxisType = AxisType.Vertical;
            // On the vertical axis the first item sits at y 200 instead of an x offset, and the
            // dots turn 90 degrees.
            Assert.Equal(new Vector2(0, 200), go.GetComponentInChildren<BannerItem>().GetComponent<RectTransform>().anchoredPosition);
            Assert.Equal(90, dots.transform.localRotation.eulerAngles.z, 3);
        }

        [Fact]
        public void BannerThumbStripPagesWithinItsContent()
        {
            var go = new BannerCreator().Create();
            var banner = go.GetComponent<Banner>();
            banner.WindowType = Banner.BannerWindowType.Thumb;
            banner.Sprites = Sprites(6);
            Engine.RunFrames(1);
            var thumbs = go.GetComponentInChildren<ThumbScrollview>();
            var content = thumbs.Items[0].transform.parent.GetComponent<RectTransform>();
            var moves = "";
            thumbs.OnLeftButtonClick += () => moves += "L";
            thumbs.OnRightButtonClick += () => moves += "R";
            var right = go.transform.Find("ThumbView/Rbtn").gameObject;
            // A click that cannot move the content raises no event. Both this first left click and
            // the fifth right click below are missing from moves.
            Pointer.Click(go.transform.Find("ThumbView/Lbtn").gameObject);
            // The content is as wide as its 6 items (250) less the viewport (125): steps of 40 stop
            // at -125, and the next click moves nothing.
            for (int i = 0; i < 4; i++) Pointer.Click(right);
            Assert.Equal((125f, -125f), (content.sizeDelta.x, content.anchoredPosition.x));
            Pointer.Click(right);
            Pointer.Click(go.transform.Find("ThumbView/Lbtn").gameObject);
            // One left click from -125 moves the content back by 40, to -85.
            Assert.Equal(("RRRRL", -85f), (moves, content.anchoredPosition.x));
            // Thumbnails that all fit stay where they are.
            banner.Sprites = Sprites(2);
            Engine.RunFrames(1);
            Pointer.Click(right);
            // Two thumbnails fit in the viewport, so right leaves the content at 0.
            Assert.Equal(0, content.anchoredPosition.x);
        }

        [Fact]
        public void BannerSkinDressesTheThumbArrowsAndTheDots()
        {
            var go = new BannerCreator().Create();
            new BannerLocalSkinSuite().Apply(go);
            Assert.Equal("轮播_面板_上一页_normal", go.transform.Find("ThumbView/Lbtn").GetComponent<Image>().sprite.name);
            Assert.Equal("轮播_面板_下一页_normal", go.transform.Find("ThumbView/Rbtn").GetComponent<Image>().sprite.name);
            // The banner skin also dresses the right arrow of its inner pagination.
            Assert.Equal("分页_按钮_下一页_纯色_normal", go.transform.Find("Pagination/RightButton").GetComponent<Image>().sprite.name);
        }
    }
}
