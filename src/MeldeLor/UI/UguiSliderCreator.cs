/*
 * Builds a 160-wide slider of ThinHeight: a background bar, a fill inside a fill area, and a
 * handle inside a slide area. It then adds the Slider and gives it the fill rect, the handle rect,
 * and the handle as the tinted graphic. From then on the Slider moves the fill and the handle by
 * its value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A uGUI Slider: "Background", "Fill Area/Fill" (its fillRect) and "Handle Slide Area/Handle"
    /// (its handleRect).
    /// </summary>
    public class UguiSliderCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("Slider", new Vector2(160f, UIConfig.ThinHeight));

            // The background and the fill run through the middle half of the height.
            var background = UICreator.CreateUIObject("Background", root);
            UICreator.AddSlicedImage(background, UIConfig.DefaultSelectableColor);
            var backgroundRect = background.GetComponent<RectTransform>();
            backgroundRect.anchorMin = new Vector2(0f, 0.25f);
            backgroundRect.anchorMax = new Vector2(1f, 0.75f);
            backgroundRect.sizeDelta = Vector2.zero;

            var fillArea = UICreator.CreateUIObject("Fill Area", root);
            var fillAreaRect = fillArea.GetComponent<RectTransform>();
            fillAreaRect.anchorMin = new Vector2(0f, 0.25f);
            fillAreaRect.anchorMax = new Vector2(1f, 0.75f);
            // With a centred pivot, a width 20 less than the root and a shift of -5 put the fill
            // area 5 units in from the left and 15 from the right; at 160 wide it spans 5 to 145.
            fillAreaRect.anchoredPosition = new Vector2(-5f, 0f);
            fillAreaRect.sizeDelta = new Vector2(-20f, 0f);

            var fill = UICreator.CreateUIObject("Fill", fillArea);
            UICreator.AddSlicedImage(fill, UIConfig.DefaultSelectableColor);
            // The fill is 10 units wider than the span its anchors give it.
            fill.GetComponent<RectTransform>().sizeDelta = new Vector2(10f, 0f);

            // The handle moves over the whole width less its own.
            var handleArea = UICreator.CreateUIObject("Handle Slide Area", root);
            var handleAreaRect = handleArea.GetComponent<RectTransform>();
            UICreator.Stretch(handleAreaRect, Vector2.zero, Vector2.zero);
            // The slide area is 20 narrower than the root, 10 in on each side, so at 160 wide the
            // handle's centre travels from 10 to 150.
            handleAreaRect.sizeDelta = new Vector2(-20f, 0f);

            var handle = UICreator.CreateUIObject("Handle", handleArea);
            var handleImage = handle.AddComponent<Image>();
            // 20 wide with no extra height, so the handle's height follows the anchors the Slider
            // sets.
            handle.GetComponent<RectTransform>().sizeDelta = new Vector2(20f, 0f);

            var slider = root.AddComponent<Slider>();
            slider.fillRect = fill.GetComponent<RectTransform>();
            slider.handleRect = handleImage.rectTransform;
            slider.targetGraphic = handleImage;
            slider.direction = Slider.Direction.LeftToRight;
            Utility.SetDefaultColorTransitionValues(slider);

            return root;
        }
    }
}
