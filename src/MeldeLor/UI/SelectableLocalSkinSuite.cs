using System;
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 储存Selectable 各状态皮肤（SKin assetName）的LocalSkinSuite
    /// </summary>
    public class SelectableLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; }

        public string Highlight { get; set; }

        public string Pressed { get; set; }

        public string Disable { get; set; }

        /// <summary>
        /// The target must have a Selectable; it switches to sprite swap. SpriteState is a struct,
        /// so each state is written back as a whole.
        /// </summary>
        public void Apply(GameObject target)
        {
            var selectable = target.GetComponent<Selectable>();
            selectable.transition = Selectable.Transition.SpriteSwap;
            Load(Highlight, sprite =>
            {
                var spriteState = selectable.spriteState;
                spriteState.highlightedSprite = sprite;
                selectable.spriteState = spriteState;
            });
            Load(Pressed, sprite =>
            {
                var spriteState = selectable.spriteState;
                spriteState.pressedSprite = sprite;
                selectable.spriteState = spriteState;
            });
            Load(Disable, sprite =>
            {
                var spriteState = selectable.spriteState;
                spriteState.disabledSprite = sprite;
                selectable.spriteState = spriteState;
            });
        }

        private void Load(string assetName, Action<Sprite> callback)
        {
            //如果没有指定，则跳过该状态的皮肤设置
            if (string.IsNullOrEmpty(assetName))
                return;
            SkinSuiteUtility.Load(DefaultIdentifier, assetName, callback);
        }
    }
}
