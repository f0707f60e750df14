/*
 * Builds an input field with a sliced background, an italic half-transparent placeholder and an
 * empty text child, then wires both children into the InputField.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A uGUI InputField: a sliced Image on the root, then the "Placeholder" and "Text" children it
    /// shows.
    /// </summary>
    public class UguiInputFieldCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("InputField", UIConfig.ThickElementSize);
            UICreator.AddSlicedImage(root, UIConfig.DefaultSelectableColor);
            var inputField = root.AddComponent<InputField>();
            Utility.SetDefaultColorTransitionValues(inputField);

            // The placeholder is made before Text, so Text is the later sibling and is drawn over
            // it.
            var placeholder = CreateText("Placeholder", root, "Enter text...");
            placeholder.fontStyle = FontStyle.Italic;
            var color = placeholder.color;
            // Halves the alpha; an opaque colour with a = 1 becomes 0.5.
            color.a *= 0.5f;
            placeholder.color = color;

            inputField.textComponent = CreateText("Text", root, string.Empty);
            inputField.placeholder = placeholder;

            return root;
        }

        private static Text CreateText(string name, GameObject root, string content)
        {
            var text = UICreator.AddText(UICreator.CreateUIObject(name, root), content);
            // Both children get the same insets, so typed text appears where the placeholder was.
            UICreator.Stretch(text.rectTransform, new Vector2(10f, 6f), new Vector2(-10f, -7f));
            return text;
        }
    }
}
