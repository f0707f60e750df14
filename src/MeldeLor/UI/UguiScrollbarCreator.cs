/*
 * Builds a 160-wide scrollbar of ThinHeight with a sliced background, an inner sliding area and a
 * sliced handle. The handle is both the rect the Scrollbar moves and the graphic it tints.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A uGUI Scrollbar: a sliced Image on the root and the "Sliding Area/Handle" it moves.
    /// </summary>
    public class UguiScrollbarCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("Scrollbar", new Vector2(160f, UIConfig.ThinHeight));
            UICreator.AddSlicedImage(root, UIConfig.DefaultSelectableColor);

            var slidingArea = UICreator.CreateUIObject("Sliding Area", root);
            UICreator.Stretch(slidingArea.GetComponent<RectTransform>(), new Vector2(10f, 10f), new Vector2(-10f, -10f));

            var handle = UICreator.CreateUIObject("Handle", slidingArea);
            var handleImage = UICreator.AddSlicedImage(handle, UIConfig.DefaultSelectableColor);
            // The handle's offsets are the sliding area's 10-unit margins with their signs
            // flipped.
            UICreator.Stretch(handleImage.rectTransform, new Vector2(-10f, -10f), new Vector2(10f, 10f));

            var scrollbar = root.AddComponent<Scrollbar>();
            scrollbar.handleRect = handleImage.rectTransform;
            scrollbar.targetGraphic = handleImage;
            Utility.SetDefaultColorTransitionValues(scrollbar);

            return root;
        }
    }
}
