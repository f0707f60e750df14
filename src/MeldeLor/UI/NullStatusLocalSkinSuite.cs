/*
 * Skins the empty-state panel by handing its Icon child to an image skin suite, with the asset
 * name taken from SkinDefine.Icon and the shared DefaultIdentifier; no other part is touched.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    public class NullStatusLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Null_@1x";

        public NullStatusSkinDefine SkinDefine { get; set; } = new NullStatusSkinDefine();

        public void Apply(GameObject target)
        {
            var iconLocalSkinSuite = new ImageLocalSkinSuite {DefaultIdentifier = DefaultIdentifier};
            var icon = target.transform.Find("Icon");
            iconLocalSkinSuite.ImageSkinDefine.AssetName = SkinDefine.Icon;
            iconLocalSkinSuite.Apply(icon.gameObject);
        }
    }
}
