using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// Skins a scroll view's background Image. The define is created here so callers can fill it
    /// with a nested initializer.
    /// </summary>
    public class ScrollviewLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; }

        public ScrollviewSkinDefine ScrollviewSkinDefine { get; } = new ScrollviewSkinDefine();

        public void Apply(GameObject target)
        {
            // An empty Background is skipped by the image suite.
            var imageLocalSkinSuite = new ImageLocalSkinSuite {DefaultIdentifier = DefaultIdentifier};
            imageLocalSkinSuite.ImageSkinDefine.AssetName = ScrollviewSkinDefine.Background;
            imageLocalSkinSuite.Apply(target);
        }
    }
}
