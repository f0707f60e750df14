/*
 * Skins a checkbox in two passes. A selectable suite first gives target its highlight, pressed and
 * disabled assets. One image suite then skins Background, Checkmark and CheckmarkGary in turn by
 * changing AssetName between calls. These children are found by fixed paths, so a missing one
 * makes the gameObject access throw.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    public class CheckboxLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Checkbox_@1x";

        public CheckboxSkinDefine CheckboxSkinDefine { get; set; } = new CheckboxSkinDefine();
        
        #region Implementation of ISkinSuite

        public void Apply(GameObject target)
        {
            // Both suites are built fresh on each Apply, so edits to CheckboxSkinDefine between
            // calls take effect on the next call.
            SelectableLocalSkinSuite selectableLocalSkinSuite = new SelectableLocalSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                Highlight = CheckboxSkinDefine.Highlight,
                Pressed = CheckboxSkinDefine.Pressed,
                Disable = CheckboxSkinDefine.Disable,
            };
            selectableLocalSkinSuite.Apply(target);

            ImageSkinDefine imageSkinDefine = new ImageSkinDefine();
            ImageLocalSkinSuite imageLocalSkinSuite = new ImageLocalSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = imageSkinDefine
            };

            // Normal goes to the background, Selected to Checkmark and SelectedDisable to
            // CheckmarkGary.
            imageSkinDefine.AssetName = CheckboxSkinDefine.Normal;
            imageLocalSkinSuite
                .Apply(target.transform.Find("Background").gameObject);
            
            imageSkinDefine.AssetName = CheckboxSkinDefine.Selected;
            imageLocalSkinSuite
                .Apply(target.transform.Find("Background/Checkmark").gameObject);
            
            imageSkinDefine.AssetName = CheckboxSkinDefine.SelectedDisable;
            imageLocalSkinSuite
                .Apply(target.transform.Find("Background/CheckmarkGary").gameObject);
        }

        #endregion
    }
}
