/*
 * Loads up to four named sprites through SkinSuiteUtility and writes each into the ImageSpriteSwap
 * on the target. Names left empty are skipped, so the component keeps its current sprite for those
 * states. After the loads are requested, the state is set to Normal, so the Image is rewritten
 * from the Normal field as it stands at that moment.
 */
using System;
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// 基于ImageSpriteSwap制造皮肤
    /// </summary>
    class ImageSpriteSwapLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = string.Empty;

        public string Normal { get; set; } = string.Empty;

        public string Highlight { get; set; } = string.Empty;

        public string Pressed { get; set; } = string.Empty;

        public string Disable { get; set; } = string.Empty;

        public void Apply(GameObject target)
        {
            // Both checks throw before any load is requested, so a null target or one without
            // ImageSpriteSwap ends with no sprite field changed.
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            var imageSpriteSwap = target.GetComponent<ImageSpriteSwap>();
            if (imageSpriteSwap == null)
            {
                throw new NotSupportedException("对象需要带有ImageSpriteSwap组件");
            }
            // Each Load looks up the asset by DefaultIdentifier and name and hands the sprite to
            // the callback, which overwrites the matching field.
            if (!string.IsNullOrEmpty(Normal))
            {
                SkinSuiteUtility.Load(DefaultIdentifier, Normal, sp =>
                {
                    imageSpriteSwap.Normal = sp;
                });
            }
            if (!string.IsNullOrEmpty(Highlight))
            {
                SkinSuiteUtility.Load(DefaultIdentifier, Highlight, sp =>
                {
                    imageSpriteSwap.HighLight = sp;
                });
            }
            if (!string.IsNullOrEmpty(Pressed))
            {
                SkinSuiteUtility.Load(DefaultIdentifier, Pressed, sp =>
                {
                    imageSpriteSwap.Pressed = sp;
                });
            }

            if(!string.IsNullOrEmpty(Disable))
            {
                SkinSuiteUtility.Load(DefaultIdentifier, Disable, sp =>
                {
                    imageSpriteSwap.Disabled = sp;
                });
            }

            //设置状态
            imageSpriteSwap.TranstionStaus = TranstionStaus.Normal;
        }
    }
}
