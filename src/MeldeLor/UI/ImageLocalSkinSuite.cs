/*
 * Loads the sprite named by ImageSkinDefine.AssetName through SkinSuiteUtility and puts it on the
 * target's Image. When an ImageExtend is present, it also becomes that component's SourceImage. An
 * empty name skips loading, so the utility's exception for an empty asset name is never reached
 * from here.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 储存Image 相关皮肤（SKin assetName）的LocalSkinSuite
    /// </summary>
    public class ImageLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Image_@1x";

        public ImageSkinDefine ImageSkinDefine { get; set; } = new ImageSkinDefine();

        public void Apply(GameObject target)
        {
            //如果没有指定，则跳过皮肤设置
            if (string.IsNullOrEmpty(ImageSkinDefine.AssetName))
                return;
            SkinSuiteUtility.Load(DefaultIdentifier, ImageSkinDefine.AssetName,
                sprite =>
                {
                    var image = target.GetComponent<Image>();
                    // With the default local loader, a missing resource arrives as null and is
                    // assigned as is.
                    image.sprite = sprite;
                    //如果存在图像扩展脚本，则设置其原图
                    var imageExtend = image.GetComponent<ImageExtend>();
                    if (imageExtend != null)
                    {
                        imageExtend.SourceImage = sprite;
                    }
                }
                );
        }
    }
}
