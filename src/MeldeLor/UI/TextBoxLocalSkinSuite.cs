/*
 * Skins a text box through the selectable suite alone. Highlight comes from PanelNormal, pressed
 * from PanelPressed and disabled from PanelDisabled, all under DefaultIdentifier. Unlike the input
 * field suite, no image suite runs.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

    namespace MeldeLor.UI
{
    public class TextBoxLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Textbox_@1x";

        public TextBoxSkinDefine TextBoxSkinDefine { get; set; } = new TextBoxSkinDefine();

        public void Apply(GameObject target)
        {
            var selectableSkinSuite = new SelectableLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                Highlight = TextBoxSkinDefine.PanelNormal,
                Pressed = TextBoxSkinDefine.PanelPressed,
                Disable = TextBoxSkinDefine.PanelDisabled
            };
            selectableSkinSuite.Apply(target);
        }
    }
}
