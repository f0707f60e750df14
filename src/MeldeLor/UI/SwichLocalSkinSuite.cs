/*
 * Skins a switch control: loads the unselected and selected sprites under DefaultIdentifier and
 * assigns them to the Background and Background/Checkmark images.
 */
using MeldeLor.UI.Skin.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class SwichLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Switch_@1x";

        public void Apply(GameObject target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            // The find paths must match the hierarchy SwitchCreator builds; a missing child throws
            // inside the callback.
            SkinSuiteUtility.Load(DefaultIdentifier, SwitchSkinDefine.UnSelected, (sprite) => {
                target.transform.Find("Background").GetComponent<Image>().sprite = sprite;
            });

            SkinSuiteUtility.Load(DefaultIdentifier, SwitchSkinDefine.Selected, (sprite) => {
                target.transform.Find("Background/Checkmark").GetComponent<Image>().sprite = sprite;
            });
        }
    }
}
