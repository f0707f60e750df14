/*
 * Skins a menu item: the selected-image and arrow assets from MenuSkinDefine go to the
 * "Button/SelectedImage" and "Button/ArrowImage" children and the button-state assets go to
 * "Button", all under DefaultIdentifier.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    public class MenuChildLocalSkinSuite:ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Menu_@1x";
        public MenuSkinDefine MenuSkinDefine = new MenuSkinDefine();

        public void Apply(GameObject target)
        {
            ImageSkinDefine selected = new ImageSkinDefine {AssetName =  MenuSkinDefine.SelectedImage};
            ImageLocalSkinSuite imageLocalSkinSuite = new ImageLocalSkinSuite{DefaultIdentifier = DefaultIdentifier, ImageSkinDefine = selected};
            // One image suite is reused, with its define swapped before the arrow is skinned.
            imageLocalSkinSuite.Apply(target.transform.Find("Button/SelectedImage").gameObject);
            ImageSkinDefine arrow = new ImageSkinDefine {AssetName =  MenuSkinDefine.Arrow};
            imageLocalSkinSuite.ImageSkinDefine = arrow;
            imageLocalSkinSuite.Apply(target.transform.Find("Button/ArrowImage").gameObject);
            // Maps the four button states from MenuSkinDefine and is applied after both images.
            ButtonSkinDefine buttonSkinDefine = new ButtonSkinDefine {Normal = MenuSkinDefine.ButtonNormal, Highlight = MenuSkinDefine.Highlight, Pressed = MenuSkinDefine.Pressed, Disable = MenuSkinDefine.Disable};
            ButtonLocalSkinSuite  buttonLocalSkinSuite = new ButtonLocalSkinSuite{DefaultIdentifier = DefaultIdentifier, ButtonSkinDefine = buttonSkinDefine};
            buttonLocalSkinSuite.Apply(target.transform.Find("Button").gameObject);
        }
    }
}
