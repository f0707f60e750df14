/*
 * Applies a skin to an ImageTranstion. Each non-empty sprite path in SkinDefine is loaded through
 * SkinSuiteUtility.Load under DefaultIdentifier and, when a sprite comes back, assigned to the
 * matching Normal, HighLight, Pressed or Disabled slot. The target is then set to its Normal
 * state.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI.Skin
{
    /// <summary>
    /// 图片状态切换本地皮肤套件
    /// </summary>
    public class ImageTranstionLocalSkinSuite
    {
        /// <summary>
        /// 默认标识符
        /// </summary>
        public string DefaultIdentifier { get; set; } = string.Empty;
        /// <summary>
        /// 皮肤定义
        /// </summary>
        public ImageTranstionSkinDefine SkinDefine = new ImageTranstionSkinDefine();
        /// <summary>
        /// 图片状态切换应用皮肤，均为设置的默认标识符。
        /// </summary>
        /// <param name="target">目标可状态切换图片</param>
        public void Apply(ImageTranstion target)
        {
            if (target == null) return;

            //应用当前标记
            //有定义路径同时贴图加载成功时才生效
            if (!string.IsNullOrEmpty(SkinDefine.Normal))
            {
                // Empty paths and null loads leave that state's current sprite in place, so a
                // SkinDefine that names only some states overrides only those.
                SkinSuiteUtility.Load(DefaultIdentifier,
                    SkinDefine.Normal,
                    (sp) => { if (sp != null) target.Normal = sp; });
            }

            if (!string.IsNullOrEmpty(SkinDefine.Highlight))
            {
                SkinSuiteUtility.Load(DefaultIdentifier,
                    SkinDefine.Highlight,
                    (sp) => { if (sp != null) target.HighLight = sp; });
            }

            if (!string.IsNullOrEmpty(SkinDefine.Pressed))
            {
                SkinSuiteUtility.Load(DefaultIdentifier,
                    SkinDefine.Pressed,
                    (sp) => { if (sp != null) target.Pressed = sp; });
            }

            if (!string.IsNullOrEmpty(SkinDefine.Disable))
            {
                SkinSuiteUtility.Load(DefaultIdentifier,
                    SkinDefine.Disable,
                    (sp) => { if (sp != null) target.Disabled = sp; });
            }

            target.SetStaus(TranstionStaus.Normal);
        }
    }
}
