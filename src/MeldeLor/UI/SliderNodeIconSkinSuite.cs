/*
 * Loads four node sprites by name through SkinSuiteUtility and assigns each through a
 * SliderNodeIcon setter, so every delivered sprite raises OnSpriteChanged. Unlike the
 * ImageSpriteSwap suite it passes empty names to Load as they are. It is not an ISkinSuite and
 * takes the icon object rather than a GameObject.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    class SliderNodeIconSkinSuite
    {
        public string DefaultIdentifier { get; set; } = string.Empty;

        public string CircleNormal { get; set; } = string.Empty;
        public string CircleDisable { get; set; } = string.Empty;
        public string RectangleNormal { get; set; } = string.Empty;
        public string RectangleDisable { get; set; } = string.Empty;

        /// <summary>
        /// nodeIcon is only used inside the callbacks, so a null one fails only when a callback
        /// runs.
        /// </summary>
        public void Apply(SliderNodeIcon nodeIcon)
        {
            SkinSuiteUtility.Load(DefaultIdentifier, CircleNormal, sprite =>
            {
                nodeIcon.CircleNormalSprite = sprite;
            });
            SkinSuiteUtility.Load(DefaultIdentifier, CircleDisable, sprite =>
            {
                nodeIcon.CircleDisableSprite = sprite;
            });
            SkinSuiteUtility.Load(DefaultIdentifier, RectangleNormal, sprite =>
            {
                nodeIcon.RectangleNormalSprite = sprite;
            });
            SkinSuiteUtility.Load(DefaultIdentifier, RectangleDisable, sprite =>
            {
                nodeIcon.RectangleDisableSprite = sprite;
            });
        }
    }
}
