using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A uGUI Toggle named "Toggle", on at first: the "Background" box is its target graphic, the
    /// "Background/Checkmark" its graphic, and "Label" its text. A TextSelectableColor on the root
    /// carries the state colours of the text.
    /// </summary>
    public class UguiToggleCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("Toggle", new Vector2(160f, UIConfig.ThinHeight));
            var toggle = root.AddComponent<Toggle>();

            var background = UICreator.CreateUIObject("Background", root);
            var backgroundImage = UICreator.AddSlicedImage(background, UIConfig.DefaultSelectableColor);
            var backgroundRect = background.GetComponent<RectTransform>();
            // A square box at the left of the row.
            backgroundRect.anchorMin = backgroundRect.anchorMax = new Vector2(0f, 1f);
            backgroundRect.anchoredPosition = new Vector2(10f, -10f);
            backgroundRect.sizeDelta = new Vector2(UIConfig.ThinHeight, UIConfig.ThinHeight);

            var checkmark = UICreator.CreateUIObject("Checkmark", background);
            var checkmarkImage = checkmark.AddComponent<Image>();
            checkmark.GetComponent<RectTransform>().sizeDelta = new Vector2(UIConfig.ThinHeight, UIConfig.ThinHeight);

            var label = UICreator.AddText(UICreator.CreateUIObject("Label", root), "Toggle");
            UICreator.Stretch(label.rectTransform, new Vector2(23f, 1f), new Vector2(-5f, -2f));

            toggle.targetGraphic = backgroundImage;
            toggle.graphic = checkmarkImage;
            toggle.isOn = true;
            Utility.SetDefaultColorTransitionValues(toggle);

            root.AddComponent<TextSelectableColor>();
            return root;
        }
    }
}
