using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Puts the highlighted, pressed and disabled sprites into the target Selectable's spriteState
    /// and switches it to the SpriteSwap transition. The normal look stays with the Image.
    /// </summary>
    public class SelectableLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = string.Empty;

        public string Highlight { get; set; } = string.Empty;

        public string Pressed { get; set; } = string.Empty;

        public string Disable { get; set; } = string.Empty;

        public void Apply(GameObject target)
        {
            var selectable = target.GetComponent<Selectable>();
            selectable.transition = Selectable.Transition.SpriteSwap;
            // SpriteState is a struct: each state is written into a copy that is assigned back.
            // An empty name leaves that state as it was.
            if (!string.IsNullOrEmpty(Highlight))
            {
                SkinSuiteUtility.Load(DefaultIdentifier, Highlight, sp =>
                {
                    var spriteState = selectable.spriteState;
                    spriteState.highlightedSprite = sp;
                    selectable.spriteState = spriteState;
                });
            }
            if (!string.IsNullOrEmpty(Pressed))
            {
                SkinSuiteUtility.Load(DefaultIdentifier, Pressed, sp =>
                {
                    var spriteState = selectable.spriteState;
                    spriteState.pressedSprite = sp;
                    selectable.spriteState = spriteState;
                });
            }
            if (!string.IsNullOrEmpty(Disable))
            {
                SkinSuiteUtility.Load(DefaultIdentifier, Disable, sp =>
                {
                    var spriteState = selectable.spriteState;
                    spriteState.disabledSprite = sp;
                    selectable.spriteState = spriteState;
                });
            }
        }
    }
}
