/*
 * Builds a minimal card of one image and one title bar, with the image centred and the title bar
 * 35 units below centre. Create() makes a 160 by 100 root and builds into its Container.
 * Create(target) fetches the parts from Root, so Root must already point at the object whose
 * Container is target.
 */
using MeldeLor.UI.Editor;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MeldeLor.UI
{
    public class BaseCardCreator : CardCreateBase
    {
        #region Overrides of ControlCreator

        public override GameObject Create()
        {
            var parent = UICreator.CreateUIElementRoot("BaseCard", new Vector2(160, 100));
            CreateInContainer(parent);

            return parent;
        }

        public override GameObject Create(GameObject target)
        {
            CardUtils.CreateImage(target);
            CardUtils.CreateText(target);

            var go = CardUtils.GetImage(Root);
            go.GetComponent<RectTransform>().localPosition = Vector3.zero;
            var textBg = CardUtils.GetTextBg(Root);
            textBg.GetComponent<RectTransform>().localPosition = new Vector3(0, -35, 0);

            return target;
        }

        #endregion
    }
}
