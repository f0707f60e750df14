/*
 * Skins a list item in two steps. First it maps the list's Normal, Highlighted and Disabled assets
 * onto a button definition, using Highlighted for Pressed as well, and applies it to the target.
 * Then one image suite, whose definition is edited between calls, puts Mask on the child "Icon"
 * and Head on the child "Head".
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// Surface:列表项皮肤
    /// </summary>
    public class ListItemLocalSkinSuite : ISkinSuite
    {

        public string DefaultIdentifier { get; set; } = "List_@1x";

        public ListSkinDefine ListSkinDefine { get; set; } = new ListSkinDefine();

        public void Apply(GameObject target)
        {
            ButtonSkinDefine define = new ButtonSkinDefine
            {

                Disable = ListSkinDefine.Disabled,
                Highlight = ListSkinDefine.Highlighted,
                Normal =  ListSkinDefine.Normal,
                Pressed = ListSkinDefine.Highlighted
            };

            ButtonLocalSkinSuite skinSuite = new ButtonLocalSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ButtonSkinDefine = define
            };

            skinSuite.Apply(target);
            ImageSkinDefine iconDefine = new ImageSkinDefine();
            ImageLocalSkinSuite icon = new ImageLocalSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = iconDefine
            };
            
              
             // The icon suite holds this same definition object, so changing AssetName here
             // changes what the next Apply uses. The target must have children named "Icon" and
             // "Head", or Find returns null.
             iconDefine.AssetName = ListSkinDefine.Mask ;
             icon.Apply(target.transform.Find("Icon").gameObject);
            iconDefine.AssetName = ListSkinDefine.Head ;
             icon.Apply(target.transform.Find("Head").gameObject);
        }
    }
}
