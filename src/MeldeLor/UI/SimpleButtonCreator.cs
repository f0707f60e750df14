/*
 * Builds a button GameObject or turns an existing one into a Button. It applies default colour
 * transitions, turns off keyboard and controller navigation, and adds a sliced Image in the
 * default selectable colour as the button's target graphic.
 */
using MeldeLor.UI;
using System;
using UnityEngine;
using UnityEngine.UI;
using Navigation = UnityEngine.UI.Navigation;

namespace MeldeLor.UI
{
    public class SimpleButtonCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var button = UICreator.CreateUIElementRoot("Button", UIConfig.ThickElementSize);
            Create(button);

            return button;
        }

        public override GameObject Create(GameObject buttonRoot)
        {
            var imageButton = buttonRoot.AddComponent<Button>();
            Utility.SetDefaultColorTransitionValues(imageButton);
            // Navigation is a struct, so it is copied, changed and assigned back. Changing the
            // copy alone would not affect the button.
            Navigation navigation = imageButton.navigation;
            navigation.mode = Navigation.Mode.None;
            imageButton.navigation = navigation;

            UguiImageCreator imageCreator = new UguiImageCreator();
            imageCreator.Create(buttonRoot);
            // Relies on UguiImageCreator having added an Image to buttonRoot. Sliced type lets a
            // bordered sprite stretch without distorting its corners.
            Image image = buttonRoot.GetComponent<Image>();
            image.type = Image.Type.Sliced;
            image.color = UIConfig.DefaultSelectableColor;

            imageButton.image = image;

            return buttonRoot;
        }
    }
}
