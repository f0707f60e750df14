/*
 * Skins an input field by running two suites in turn on the same target. The image suite sets the
 * background from the Normal asset, then the selectable suite sets the highlight, pressed and
 * disabled sprites. Both suites take their names from InputFieldSkinDefine and share
 * DefaultIdentifier.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    public class InputFieldLocalSkins : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "InputField_@1x";

        public InputFieldSkinDefine InputFieldSkinDefine { get; set; } = new InputFieldSkinDefine();

        public void Apply(GameObject target)
        {
            var imageSkinDefine = new ImageSkinDefine
            {
                AssetName = InputFieldSkinDefine.Normal
            };
            var imageSkinSuite = new ImageLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = imageSkinDefine
            };
            imageSkinSuite.Apply(target);

            var selectableSkinSuite = new SelectableLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                Highlight = InputFieldSkinDefine.Highlight,
                Pressed = InputFieldSkinDefine.Pressed,
                Disable = InputFieldSkinDefine.Disable
            };
            selectableSkinSuite.Apply(target);
        }
    }
}
