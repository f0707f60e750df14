using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Builds the 300x250 tree Album looks up: the "Title" bar on top, the "Middle" with the image
    /// and its arrows, the "Bottom" tool bar, and the hidden "Thumb" strip above the tool bar. The
    /// buttons and toggles are left without captions, for a skin's icons.
    /// </summary>
    public class AlbumCreator : ControlCreator
    {
        private const float BarHeight = 30f;
        private const float BottomHeight = 40f;
        private const float ButtonSize = 30f;

        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("Album", new Vector2(300f, 250f));
            UICreator.AddSlicedImage(root, UIConfig.PanelColor);

            var title = UICreator.CreateBar("Title", root, 1f, 0f, BarHeight);
            UICreator.Place(UICreator.CreateText("TitleText", title, TextAnchor.MiddleLeft), new Vector2(0f, 0.5f), new Vector2(10f, 0f), new Vector2(150f, BarHeight));
            UICreator.Place(UICreator.CreateText("NumText", title, TextAnchor.MiddleRight), new Vector2(1f, 0.5f), new Vector2(-40f, 0f), new Vector2(60f, BarHeight));
            CreateButton("Close", title, new Vector2(1f, 0.5f));

            // The middle fills the height between the two bars; the image starts at the 200x150
            // that Album's normal mode gives it.
            var middle = UICreator.CreateUIObject("Middle", root);
            UICreator.Place(middle, new Vector2(0.5f, 0.5f), new Vector2(0f, (BottomHeight - BarHeight) / 2f), new Vector2(300f, 250f - BarHeight - BottomHeight));
            var image = UICreator.CreateUIObject("ContentImage", middle.transform, new Vector2(200f, 150f));
            image.AddComponent<Image>();
            // Drag sits on a child and moves its parent, the image, within the middle; its
            // clear Image takes the pointer.
            var handle = UICreator.CreateUIObject("Handle", image);
            UICreator.Stretch(handle.GetComponent<RectTransform>(), Vector2.zero, Vector2.zero);
            handle.AddComponent<Image>().color = Color.clear;
            handle.AddComponent<Drag>();
            var picName = UICreator.CreateUIObject("PicName", middle);
            UICreator.Place(picName, new Vector2(0.5f, 0f), Vector2.zero, new Vector2(200f, UIConfig.ThinHeight));
            UICreator.Stretch(UICreator.CreateText("Text", picName, TextAnchor.MiddleCenter).GetComponent<RectTransform>(), Vector2.zero, Vector2.zero);
            CreateButton("LeftButton", middle, new Vector2(0f, 0.5f));
            CreateButton("RightButton", middle, new Vector2(1f, 0.5f));

            var bottom = UICreator.CreateBar("Bottom", root, 0f, 0f, BottomHeight);
            var left = UICreator.CreateUIObject("Left", bottom);
            UICreator.Place(left, new Vector2(0f, 0.5f), new Vector2(5f, 0f), new Vector2(ButtonSize * 2, ButtonSize));
            CreateToggle("Fav", left, 0f);
            CreateToggle("Appre", left, 1f);
            var mid = UICreator.CreateUIObject("Mid", bottom);
            UICreator.Place(mid, new Vector2(0.5f, 0.5f), Vector2.zero, new Vector2(ButtonSize * 2, ButtonSize));
            CreateButton("Download", mid, new Vector2(0f, 0.5f));
            CreateButton("Quote", mid, new Vector2(1f, 0.5f));
            var right = UICreator.CreateUIObject("Right", bottom);
            UICreator.Place(right, new Vector2(1f, 0.5f), new Vector2(-5f, 0f), new Vector2(ButtonSize * 3, ButtonSize));
            // The zoom slider shows above the Scale toggle while it is on.
            var scale = CreateToggle("Scale", right, 0f);
            var slider = new UguiSliderCreator().Create(scale);
            UICreator.Place(slider, new Vector2(0f, 1f), new Vector2(0f, 25f), new Vector2(100f, UIConfig.ThinHeight));
            slider.SetActive(false);
            CreateToggle("List", right, 1f);
            CreateToggle("Full", right, 2f);

            CreateThumb(root);

            root.AddComponent<Album>();
            return root;
        }

        /// <summary>
        /// The strip of thumbnails that the List toggle shows: the "Left" and "Right" arrows at its
        /// ends and, between them, the clipped "Viewport" whose "Content" lays the items out.
        /// </summary>
        private static void CreateThumb(GameObject root)
        {
            var thumb = UICreator.CreateBar("Thumb", root, 0f, BottomHeight, BottomHeight);
            CreateButton("Left", thumb, new Vector2(0f, 0.5f), BottomHeight);
            CreateButton("Right", thumb, new Vector2(1f, 0.5f), BottomHeight);

            var viewport = UICreator.CreateUIObject("Viewport", thumb);
            UICreator.Stretch(viewport.GetComponent<RectTransform>(), new Vector2(ButtonSize, 0f), new Vector2(-ButtonSize, 0f));
            viewport.AddComponent<RectMask2D>();
            var content = UICreator.CreateUIObject("Content", viewport);
            UICreator.Place(content, new Vector2(0f, 0.5f), Vector2.zero, new Vector2(0f, BottomHeight));
            // The spacing enters the paging step, and the fitted width bounds the last page.
            var layout = content.AddComponent<HorizontalLayoutGroup>();
            layout.spacing = 2;
            layout.childControlWidth = false;
            layout.childControlHeight = false;
            layout.childForceExpandWidth = false;
            layout.childForceExpandHeight = false;
            content.AddComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;

            thumb.AddComponent<AlbumThumbScrollview>();
            thumb.SetActive(false);
        }

        /// <summary>
        /// A captionless button, ButtonSize wide, at anchor of parent.
        /// </summary>
        private static void CreateButton(string name, GameObject parent, Vector2 anchor, float height = ButtonSize)
        {
            var go = UICreator.CreateButton(name, parent, string.Empty);
            UICreator.Place(go, anchor, Vector2.zero, new Vector2(ButtonSize, height));
        }

        /// <summary>
        /// An off toggle in the given slot of a row of parent: its "Background" box is the target
        /// graphic (Album fades Full's) and its "Checkmark" the graphic.
        /// </summary>
        private static GameObject CreateToggle(string name, GameObject parent, float slot)
        {
            var go = UICreator.CreateUIObject(name, parent);
            UICreator.Place(go, new Vector2(0f, 0.5f), new Vector2(ButtonSize * slot, 0f), new Vector2(ButtonSize, ButtonSize));
            var background = UICreator.AddSlicedImage(UICreator.CreateUIObject("Background", go), UIConfig.DefaultSelectableColor);
            UICreator.Stretch(background.rectTransform, Vector2.zero, Vector2.zero);
            var checkmark = UICreator.CreateUIObject("Checkmark", background.gameObject).AddComponent<Image>();
            UICreator.Stretch(checkmark.rectTransform, Vector2.zero, Vector2.zero);
            var toggle = go.AddComponent<Toggle>();
            toggle.targetGraphic = background;
            toggle.graphic = checkmark;
            toggle.isOn = false;
            Utility.SetDefaultColorTransitionValues(toggle);
            return go;
        }
    }
}
