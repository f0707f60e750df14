using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A uGUI Button: a sliced Image on the root and the caption "Text" as child 0, stretched over
    /// the button.
    /// </summary>
    public class UguiButtonCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("Button", UIConfig.ThickElementSize);
            var image = UICreator.AddSlicedImage(root, UIConfig.DefaultSelectableColor);
            var button = root.AddComponent<Button>();
            button.targetGraphic = image;
            Utility.SetDefaultColorTransitionValues(button);

            var text = UICreator.AddText(UICreator.CreateUIObject("Text", root), "Button");
            text.alignment = TextAnchor.MiddleCenter;
            UICreator.Stretch(text.rectTransform, Vector2.zero, Vector2.zero);

            return root;
        }
    }
}
