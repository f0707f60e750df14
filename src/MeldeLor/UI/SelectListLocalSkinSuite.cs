/*
 * Skins a SelectList built by SelectListCreator. It loads the radio and checkbox icons into the
 * SelectIcon pair, sets the Background panel image, and gives the Template the same asset for
 * highlight and pressed, with no disabled sprite. Last, it puts SpriteOne on the template's
 * checkmark. The target needs a SelectList component and children at the paths used here.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class SelectListLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Select_@1x";

        public void Apply(GameObject target)
        {
            var selectList = target.GetComponent<SelectList>();
            var define = new SelectListSkinSuiteDefine();
            // Created when missing, so the load callbacks have an object to write into.
            if (selectList.SelectIcon == null) selectList.SelectIcon = new TwoSprite();
            SkinSuiteUtility.Load(DefaultIdentifier, define.RadioSelect,
                sprite => { selectList.SelectIcon.SpriteOne = sprite; });
            SkinSuiteUtility.Load(DefaultIdentifier, define.CheckboxSelect,
                sprite => { selectList.SelectIcon.SpriteTwo = sprite; });

            var imageSkinSuite = new ImageLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = {AssetName = define.Background}
            };
            imageSkinSuite.Apply(target.transform.Find("Background").gameObject);

            var selectableSkinSuite = new SelectableLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                Highlight = define.Highlight,
                Pressed = define.Highlight,
                Disable = string.Empty
            };
            selectableSkinSuite.Apply(target.transform.Find("Template").gameObject);

            // Reads SpriteOne when this line runs; it holds the radio icon only if its Load has
            // already called back.
            target.transform.Find("Template/Background/Checkmark").GetComponent<Image>().sprite =
                selectList.SelectIcon.SpriteOne;
        }
    }
}
