/*
 * Builds the 160 by 130 resources card: image, left and right buttons, title bar and corner image,
 * all left where the CardUtils builders place them. It reads nothing from Root, so Create(target)
 * works even when Root is unset.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public class ResourcesCardCreator : CardCreateBase
    {
        #region Overrides of ControlCreator

        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("ResourcesCard", new Vector2(160, 130));
            CreateInContainer(root);

            return root;
        }

        public override GameObject Create(GameObject target)
        {
            CardUtils.CreateImage(target);
            CardUtils.CreateBtn(target);
            CardUtils.CreateText(target);
            CardUtils.CreateCorner(target);

            return target;
        }

        #endregion
    }
}
