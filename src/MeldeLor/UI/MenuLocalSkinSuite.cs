/*
 * Skins the menu bar by applying MenuSkinDefine's Normal image asset to the target object under
 * DefaultIdentifier.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    public class MenuLocalSkinSuite:ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Menu_@1x";
        public MenuSkinDefine MenuSkinDefine = new MenuSkinDefine();
        
        public void Apply(GameObject target)
        {

            // Applied to the target itself, not to a child.
            ImageSkinDefine normal = new ImageSkinDefine(){AssetName = MenuSkinDefine.Normal};
            ImageLocalSkinSuite imageLocalSkinSuite = new ImageLocalSkinSuite{DefaultIdentifier = DefaultIdentifier, ImageSkinDefine = normal};
            imageLocalSkinSuite.Apply(target);

        }
    }
}
