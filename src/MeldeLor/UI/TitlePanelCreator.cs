using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Builds a 400x300 "TitlePanel" window with its "Title" bar across the top: the icon, hidden
    /// as EnableShowIcon starts, and the title text under "Left/TabContent", the captionless Max,
    /// Normal and Close buttons under "Right/TabContent". TitlePanelControl sits on the bar and
    /// acts on the window, which must be placed under a RectTransform before the first frame.
    /// </summary>
    public class TitlePanelCreator : ControlCreator
    {
        private const float BarHeight = 30f;
        private const float IconSize = 20f;

        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("TitlePanel", new Vector2(400f, 300f));
            UICreator.AddSlicedImage(root, UIConfig.PanelColor);

            // The bar's Image takes the presses and drags that move the window.
            var bar = UICreator.CreateBar("Title", root, 1f, 0f, BarHeight);
            UICreator.AddSlicedImage(bar, UIConfig.DefaultSelectableColor);

            var left = CreateTabContent("Left", bar, 0f, 200f);
            var icon = UICreator.CreateUIObject("TitleIcon", left);
            icon.AddComponent<Image>();
            UICreator.Place(icon, new Vector2(0f, 0.5f), Vector2.zero, new Vector2(IconSize, IconSize));
            icon.SetActive(false);
            var text = UICreator.CreateText("TitleText", left, TextAnchor.MiddleLeft);
            UICreator.Stretch(text.GetComponent<RectTransform>(), new Vector2(IconSize + 5f, 0f), Vector2.zero);

            var right = CreateTabContent("Right", bar, 1f, BarHeight * 3);
            var names = new[] { "Max", "Normal", "Close" };
            for (int i = 0; i < names.Length; i++)
            {
                var button = UICreator.CreateButton(names[i], right, string.Empty);
                UICreator.Place(button, new Vector2(0f, 0.5f), new Vector2(BarHeight * i, 0f), new Vector2(BarHeight, BarHeight));
            }

            bar.AddComponent<TitlePanelControl>();
            return root;
        }

        /// <summary>
        /// The "TabContent" of a side part at x of the bar (0 left, 1 right), as high as the bar.
        /// </summary>
        private static GameObject CreateTabContent(string name, GameObject bar, float x, float width)
        {
            var side = UICreator.CreateUIObject(name, bar);
            UICreator.Place(side, new Vector2(x, 0.5f), new Vector2(x > 0f ? -5f : 5f, 0f), new Vector2(width, BarHeight));
            var content = UICreator.CreateUIObject("TabContent", side);
            UICreator.Stretch(content.GetComponent<RectTransform>(), Vector2.zero, Vector2.zero);
            return content;
        }
    }
}
