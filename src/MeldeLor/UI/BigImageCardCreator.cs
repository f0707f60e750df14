/*
 * Builds the big-image card: a centred image and a title bar 35 units below it. Create() makes a
 * 160 by 100 root and builds into its Container. CardUtils.Create sets Root before calling
 * Create(target) for the BigImage style, and the Root-based lookups here depend on that.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace MeldeLor.UI
{
    public class BigImageCardCreator : CardCreateBase
    {
        #region Overrides of ControlCreator

        public override GameObject Create()
        {
            var parent = UICreator.CreateUIElementRoot("BigImageCard", new Vector2(160, 100));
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
