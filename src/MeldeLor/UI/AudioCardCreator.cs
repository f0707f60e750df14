/*
 * Builds the audio card's parts and then moves and resizes the image, both buttons and the title
 * bar to fit a 300 by 60 card. The parts are a left image, a right background, two buttons, a
 * title bar, a download button and a corner image. The parameterless Create makes a root, gives it
 * a Container and builds into that Container. Create(target) adds the parts under target, but it
 * finds them again from Root, so Root must already be the object whose Container child is target.
 */
using MeldeLor.UI.Editor;
using UnityEngine;

namespace MeldeLor.UI
{
    public class AudioCardCreator : CardCreateBase
    {
        #region Overrides of ControlCreator

        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("AudioCard", new Vector2(300, 60));
            CreateInContainer(root);

            return root;
        }

        public override GameObject Create(GameObject target)
        {
            CardUtils.CreateImage(target);
            CardUtils.CreateRightBg(target);
            CardUtils.CreateBtn(target);
            CardUtils.CreateText(target);
            CardUtils.CreateDownloadButton(target);
            CardUtils.CreateCorner(target);

            // The lookups start at Root and go through the Container path, so they reach the
            // objects just added only when target is Root's Container.
            var image = CardUtils.GetImage(Root);
            var imageRt = image.GetComponent<RectTransform>();
            imageRt.anchoredPosition3D = new Vector3(-99.5f, 0, 0);
            imageRt.sizeDelta = new Vector2(100, 60);

            var left = CardUtils.GetLeftButton(Root);
            var leftRt = left.GetComponent<RectTransform>();
            leftRt.anchoredPosition3D = new Vector3(-15.2f, -17.2f, 0);
            leftRt.sizeDelta = new Vector2(60, 20);

            var right = CardUtils.GetRightButton(Root);
            var rightRt = right.GetComponent<RectTransform>();
            rightRt.anchoredPosition3D = new Vector3(49, -17.2f, 0);
            rightRt.sizeDelta = new Vector2(60, 20);

            var textBg = CardUtils.GetTextBg(Root);
            var textBgRt = textBg.GetComponent<RectTransform>();
            textBgRt.anchoredPosition3D = new Vector3(32.5f, 12, 0);
            textBgRt.sizeDelta = new Vector2(160, 36.08f);
            
            return target;
        }

        #endregion
    }
}
