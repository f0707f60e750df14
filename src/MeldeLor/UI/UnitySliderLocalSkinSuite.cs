/*
 * Skins a default uGUI slider. One image suite sets the background, fill and handle sprites in
 * turn, and then a selectable suite on the root supplies the handle's highlight, pressed and
 * disabled sprites.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class UnitySliderLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Slider_@1x";

        public SliderSkinDefine SliderSkinDefine { get; set; } = new SliderSkinDefine();

        public void Apply(GameObject target)
        {
            // One ImageSkinDefine is shared by all three calls, and its AssetName is changed
            // before each Apply, so the order of each assignment and its Apply matters.
            ImageSkinDefine imageSkinDefine = new ImageSkinDefine();
            ImageLocalSkinSuite imageLocalSkinSuite = new ImageLocalSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = imageSkinDefine
            };

            imageSkinDefine.AssetName = SliderSkinDefine.BackgroundNormal;
            // The paths follow Unity's default slider hierarchy; a missing child throws before the
            // later parts are skinned.
            imageLocalSkinSuite.Apply(target.transform.Find("Background").gameObject);

            imageSkinDefine.AssetName = SliderSkinDefine.FillNormal;
            imageLocalSkinSuite.Apply(target.transform.Find("Fill Area/Fill").gameObject);

            imageSkinDefine.AssetName = SliderSkinDefine.HandleNormal;
            imageLocalSkinSuite.Apply(target.transform.Find("Handle Slide Area/Handle").gameObject);

            SelectableLocalSkinSuite selectableLocalSkinSlider = new SelectableLocalSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                Highlight = SliderSkinDefine.HandleHighlight,
                Pressed = SliderSkinDefine.HandlePressed,
                Disable = SliderSkinDefine.HandleDisabled,
            };

            selectableLocalSkinSlider.Apply(target);
        }
    }
}
