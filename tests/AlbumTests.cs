using System.Linq;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class AlbumTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so this reset runs before each one and no
        /// engine state from an earlier test carries into it.
        /// </summary>
        public AlbumTests() => Engine.Reset();

        // A child of parent with a rect and the components asked for.
        static GameObject Ui(Transform parent, string name, float w, float h, params System.Type[] parts)
        {
            var go = new GameObject(name);
            var rt = go.AddComponent<RectTransform>();
            rt.SetParent(parent, false);
            rt.sizeDelta = new Vector2(w, h);
            foreach (var p in parts) go.AddComponent(p);
            return go;
        }

        // An album from its creator, in the middle of a screen-sized canvas, showing five sprites.
        static (Album, Transform) NewAlbum()
        {
            var canvas = new GameObject("Canvas", typeof(Canvas), typeof(GraphicRaycaster));
            var root = new AlbumCreator().Create(canvas).transform;
            var album = root.GetComponent<Album>();
            album.ThumbSprites = Enumerable.Range(0, 5).Select(i =>
            {
                var s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
                s.name = "abcde"[i].ToString();
                return s;
            }).ToList();
            Engine.RunFrames(1);
            return (album, root);
        }

        static string Shown(Transform root) => root.Find("Title/NumText").GetComponent<Text>().text + " "
            + root.Find("Middle/PicName/Text").GetComponent<Text>().text;

        [Fact]
        public void AlbumStepsZoomsListsJumpsAndGoesFullScreen()
        {
            var (album, root) = NewAlbum();
            Assert.Equal("1/5 a", Shown(root));
            Pointer.Click(root.Find("Middle/LeftButton").gameObject);
            Assert.Equal("1/5 a", Shown(root));
            // Stepping does not wrap at either end: the left click above left the first picture
            // shown, and here four steps reach the fifth while the fifth step leaves it there.
            for (int i = 0; i < 5; i++) album.NextImage();
            Assert.Equal("5/5 e", Shown(root));
            Assert.Equal("e", root.Find("Middle/ContentImage").GetComponent<Image>().sprite.name);
            Pointer.Click(root.Find("Middle/LeftButton").gameObject);
            Assert.Equal("4/5 d", Shown(root));

            var image = root.Find("Middle/ContentImage").GetComponent<RectTransform>();
            var drag = image.GetComponentInChildren<Drag>();
            Pointer.Click(root.Find("Bottom/Right/Scale").gameObject);
            var slider = root.Find("Bottom/Right/Scale/Slider").GetComponent<Slider>();
            Assert.True(slider.gameObject.activeSelf);
            slider.value = 0.5f;
            // Half scale gives 300 × 225 with dragging off; full scale gives 400 × 300 and turns
            // dragging on, keeping the 4:3 shape both times.
            Assert.Equal((new Vector2(300, 225), false), (image.sizeDelta, drag.enabled));
            slider.value = 1f;
            Assert.Equal((new Vector2(400, 300), true), (image.sizeDelta, drag.enabled));

            Pointer.Click(root.Find("Bottom/Right/List").gameObject);
            var items = root.Find("Thumb/Viewport/Content");
            Assert.True(items.gameObject.activeInHierarchy);
            Assert.Equal(5, items.childCount);
            Pointer.Click(items.GetChild(1).gameObject);
            Assert.Equal("2/5 b", Shown(root));

            Pointer.Click(root.Find("Bottom/Right/Full").gameObject);
            // Full screen sets the image to 300 × 180 and moves the scale slider back to 0.
            Assert.Equal((new Vector2(300, 180), 0f), (image.sizeDelta, slider.value));
            // The two counts bracket the hide: the toolbar is still shown after 170 frames, and by
            // 190 it is gone along with the bottom bar, the name and the list.
            Engine.RunFrames(170);
            Assert.True(root.Find("Title").gameObject.activeSelf);
            Engine.RunFrames(20);
            Assert.False(root.Find("Title").gameObject.activeSelf || root.Find("Bottom").gameObject.activeSelf);
            Assert.False(root.Find("Middle/PicName").gameObject.activeSelf || items.gameObject.activeInHierarchy);

            // A click on the album brings the toolbar back for another three seconds.
            Engine.SetMousePosition(new Vector2(960, 540));
            Engine.PressMouse(0);
            Engine.RunFrames(1);
            Assert.True(root.Find("Title").gameObject.activeSelf);
            Engine.ReleaseMouse(0);
            // Two hundred frames after the release, more than the 190 that hid it the first time,
            // the toolbar is gone again.
            Engine.RunFrames(200);
            Assert.False(root.Find("Title").gameObject.activeSelf);
        }

        [Fact]
        public void ThumbArrowsPageByTheWholeItemsThatFitAndStopAtTheEnds()
        {
            var (album, root) = NewAlbum();
            Pointer.Click(root.Find("Bottom/Right/List").gameObject);
            Engine.RunFrames(1);
            var content = root.Find("Thumb/Viewport/Content").GetComponent<RectTransform>();
            var strip = root.GetComponentInChildren<AlbumThumbScrollview>();
            // Five items 60 wide take 300 of the 308, and 5 × 60 + 4 × 2 = 308 fits a gap of 2
            // between neighbours.
            Assert.Equal(308, content.sizeDelta.x);
            Assert.Equal(new Vector2(60, 40), strip.Items[4].GetComponent<RectTransform>().sizeDelta);
            var moves = "";
            strip.OnLeftButtonClick += () => moves += "L";
            strip.OnRightButtonClick += () => moves += "R";
            var right = root.Find("Thumb/Right").gameObject;
            // At the start the left arrow moves nothing and, as the final "RL" shows, raises no
            // event; the second right click at the end raises none either.
            Pointer.Click(root.Find("Thumb/Left").gameObject);
            // The 308 of items in a 240 wide viewport: the last page ends with the last item at
            // the viewport's right edge.
            Pointer.Click(right);
            // 186 = 3 × 62, three items with their gaps, as a fourth would overrun the 240 width;
            // a full step from 0 would pass 240 − 308 = −68, so the strip stops there.
            Assert.Equal((186f, -68f), (strip.Step, content.anchoredPosition.x));
            Pointer.Click(right);
            Assert.Equal(-68, content.anchoredPosition.x);
            Pointer.Click(root.Find("Thumb/Left").gameObject);
            Assert.Equal(("RL", 0f), (moves, content.anchoredPosition.x));

            // Closing and opening the list again replaces the items.
            Pointer.Click(root.Find("Bottom/Right/List").gameObject);
            Pointer.Click(root.Find("Bottom/Right/List").gameObject);
            Assert.Equal(5, content.childCount);
        }

        [Fact]
        public void AShorterListStartsAgainAtItsFirstImage()
        {
            var (album, root) = NewAlbum();
            for (int i = 0; i < 4; i++) album.NextImage();
            // Cutting the list to two pictures while the fifth is shown starts again at "1/2 a",
            // and the two steps after it stop on the second.
            album.ThumbSprites = album.ThumbSprites.Take(2).ToList();
            Assert.Equal("1/2 a", Shown(root));
            album.NextImage();
            album.NextImage();
            Assert.Equal("2/2 b", Shown(root));
        }

        [Fact]
        public void DragMovesThePanelOfItsHandleWithinThePanelsParent()
        {
            var area = Ui(new GameObject("Root").AddComponent<RectTransform>(), "Area", 400, 300).transform;
            var panel = (RectTransform)Ui(area, "Panel", 100, 50).transform;
            var handle = Ui(panel, "Handle", 100, 20, typeof(Image), typeof(Drag));
            // Pointer.Drag takes the new pointer position and then the change since the last one:
            // (970, 1020) is (1000, 1000) − (30, −20).
            Pointer.Down(handle, new Vector2(0, 0));
            Pointer.Drag(handle, new Vector2(30, -20), new Vector2(30, -20));
            Assert.Equal(new Vector3(30, -20, 0), panel.localPosition);
            Pointer.Drag(handle, new Vector2(1000, 1000), new Vector2(970, 1020));
            // The panel is clamped inside the 400 × 300 area: (400 − 100) / 2 = 150 and (300 − 50)
            // / 2 = 125.
            Assert.Equal(new Vector3(150, 125, 0), panel.localPosition);
            Pointer.Drag(handle, new Vector2(-1000, -10), new Vector2(-2000, -1010));
            // y is −10, the pointer's own y rather than 125 − 1010, so the panel follows the
            // pointer's position instead of summing deltas; x is clamped to −150.
            Assert.Equal(new Vector3(-150, -10, 0), panel.localPosition);
            Pointer.Up(handle);

            // A panel larger than its parent both ways is pinned to a corner that keeps the parent covered.
            panel.sizeDelta = new Vector2(500, 400);
            panel.anchoredPosition = Vector2.zero;
            Pointer.Down(handle, new Vector2(0, 0));
            Pointer.Drag(handle, new Vector2(80, 80), new Vector2(80, 80));
            // A 500 × 400 panel over a 400 × 300 area can move only from −50 to 50 each way, so a
            // drag to (80, 80) ends at (50, 50).
            Assert.Equal(new Vector3(50, 50, 0), panel.localPosition);
        }
    }
}
