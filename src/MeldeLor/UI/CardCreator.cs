/*
 * Builds a selectable 160 by 130 card root in three steps. It adds a Toggle with full-size target
 * and checkmark images, then an empty Container, then a Card component. Setting the borders to 4
 * after AddComponent runs each setter's UpdateBorder, because 4 differs from the default of 0.
 */
using MeldeLor.UI.Editor;
using UnityEngine;

namespace MeldeLor.UI
{
    public class CardCreator : ControlCreator
    {
        #region Overrides of ControlCreator

        public override GameObject Create()
        {
            var parent = UICreator.CreateUIElementRoot("Card", new Vector2(160, 130));
            Create(parent);

            return parent;
        }

        public override GameObject Create(GameObject target)
        {
            CardUtils.CreateToggle(target);
            CardUtils.CreateContainer(target);

            var card = target.AddComponent<Card>();
            card.TopBorder = card.BotBorder = card.RightBorder = card.LeftBorder = 4;

            return target;
        }

        #endregion
    }
}
