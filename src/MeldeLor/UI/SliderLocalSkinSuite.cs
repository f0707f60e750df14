/*
 * Skins a slider prefab by finding each of its child parts by path under the target and handing
 * each to its own skin suite. Background, fill and handle each get an image sprite-swap suite
 * built from the matching four states in SliderSkinDefine. The input field gets a suite with no
 * settings. The node icon on the target's SliderExtension is skinned with circle and rectangle
 * styles.
 */
using UnityEngine;
using MeldeLor.UI.Skin.Core;

namespace MeldeLor.UI
{
    public class SliderLocalSkinSuite : ISkinSuite
    {
        /// <summary>
        /// Passed to every sub-suite except the input field's, so one identifier governs the
        /// background, fill, handle and node icon skins.
        /// </summary>
        public string DefaultIdentifier { get; set; } = "Slider_@1x";

        public SliderSkinDefine SliderSkinDefine { get; set; } = new SliderSkinDefine();

        public void Apply(GameObject target)
        {
            // Paths are relative to the target, and Find returns null for a missing child, so the
            // target must have this exact hierarchy or the .gameObject access throws.
            var background = target.transform.Find("Background").gameObject;
            var backgroundSkinSuite = new ImageSpriteSwapLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                Normal = SliderSkinDefine.BackgroundNormal,
                Highlight = SliderSkinDefine.BackgroundHighlight,
                Pressed = SliderSkinDefine.BackgroundPressed,
                Disable = SliderSkinDefine.BackgroundDisable
            };
            backgroundSkinSuite.Apply(background); 

            // Fill and handle sit one level deeper, so their paths include the name of the parent
            // area.
            var fill = target.transform.Find("Fill Area/Fill").gameObject;
            var fillSkinSuite = new ImageSpriteSwapLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                Normal = SliderSkinDefine.FillNormal,
                Highlight = SliderSkinDefine.FillHighlight,
                Pressed = SliderSkinDefine.FillPressed,
                Disable = SliderSkinDefine.FillDisable
            };
            fillSkinSuite.Apply(fill);

            var handle = target.transform.Find("Handle Slide Area/Handle").gameObject;
            var handleSkinSuite = new ImageSpriteSwapLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                Normal = SliderSkinDefine.HandleNormal,
                Highlight = SliderSkinDefine.HandleHighlight,
                Pressed = SliderSkinDefine.HandlePressed,
                Disable = SliderSkinDefine.HandleDisabled
            };
            handleSkinSuite.Apply(handle);

            var inputField = target.transform.Find("InputField").gameObject;
            // Unlike the other parts, this suite takes no identifier or states from
            // SliderSkinDefine.
            var inputFieldSkinSuite = new InputFieldLocalSkins();
            inputFieldSkinSuite.Apply(inputField);

            // The target must carry a SliderExtension component, since its NodeIcon is read right
            // away.
            var extension = target.GetComponent<SliderExtension>();
            // The node icon is created on demand so the suite always has an object to skin, and
            // the extension keeps it afterwards.
            if (extension.NodeIcon == null) extension.NodeIcon = new SliderNodeIcon();
            var nodeIconSkinSuite = new SliderNodeIconSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                CircleNormal = SliderSkinDefine.NodeStyleCircleNormal,
                CircleDisable = SliderSkinDefine.NodeStyleCircleDisable,
                RectangleNormal = SliderSkinDefine.NodeStyleRectangleNormal,
                RectangleDisable = SliderSkinDefine.NodeStyleRectangleDisable
            };
            nodeIconSkinSuite.Apply(extension.NodeIcon);
        }
    }
}
