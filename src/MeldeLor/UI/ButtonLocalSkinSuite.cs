/*
 * Applies a button's skin to a GameObject in two steps. The Normal asset name goes to an
 * ImageLocalSkinSuite, which sets the Image sprite. Highlight, Pressed and Disable go to a
 * SelectableLocalSkinSuite. Both suites get this suite's DefaultIdentifier, so all four asset
 * names are looked up under the same identifier.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 按钮的LocalSkinSuite，储存 按钮所有状态的相应皮肤(Spite assetName) 
    /// </summary>
    public class ButtonLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Button_@1x";

        public ButtonSkinDefine ButtonSkinDefine { get; set; } = new ButtonSkinDefine();

        public void Apply(GameObject target)
        {
            //应用Iamge皮肤
            var imagetSkinDefine = new ImageSkinDefine();
            var imageLocalSkinSuite = new ImageLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = imagetSkinDefine,
            };
            imagetSkinDefine.AssetName = ButtonSkinDefine.Normal;
            imageLocalSkinSuite.Apply(target);

            //应用Selectable皮肤
            var selectableLocalSkinSuite = new SelectableLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                Highlight = ButtonSkinDefine.Highlight,
                Pressed = ButtonSkinDefine.Pressed,
                Disable = ButtonSkinDefine.Disable
            };
            selectableLocalSkinSuite.Apply(target);
        }
    }
}
