/*
 * Builds the empty-state panel in code: a 240 by 180 root with an image, a hidden light grey 48 by
 * 48 icon, a hidden 90 by 30 button carrying a label, and a centred grey tip text, then attaches
 * NullStatus.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class NullStatusCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("NullStatus", new Vector2(240, 180));
            var imageCreator = new ImageCreator();
            imageCreator.Create(root);

            var iconRoot = UICreator.CreateUIElementRoot("Icon", new Vector2(48, 48));
            imageCreator.Create(iconRoot);
            iconRoot.GetComponent<Image>().color = new Color32(0xEE, 0xEE, 0xEE, 0XFF);
            Utility.SetParentAndAlign(iconRoot, root);
            iconRoot.gameObject.SetActive(false);

            var buttonCreator = new UguiButtonCreator();
            var button = buttonCreator.Create();
            button.name = "Button";
            var rectTransform = button.transform as RectTransform;
            rectTransform.sizeDelta = new Vector2(90, 30);
            Utility.SetParentAndAlign(button, root);
            var text = button.GetComponentInChildren<Text>();
            text.text = "去添加";
            button.gameObject.SetActive(false);

            var textCreator = new UguiTextCreator();
            var textTips = textCreator.Create();
            var rectTransformTips = textTips.transform as RectTransform;
            rectTransformTips.sizeDelta = new Vector2(160, 30);
            Utility.SetParentAndAlign(textTips, root);
            var tipsLabel = textTips.GetComponent<Text>();
            tipsLabel.alignment = TextAnchor.MiddleCenter;
            tipsLabel.color = new Color32(0xC6, 0xC6, 0xC6, 0xFF);
            tipsLabel.text = "暂无相关内容";

            // NullStatus is added last because its Awake runs as soon as the component is added to
            // an active object and looks up children by name, so the children built above must
            // already be in place.
            root.AddComponent<NullStatus>();
            return root;
        }

        /// <summary>
        /// Builds the same panel as Create(), then parents and aligns it under target.
        /// </summary>
        public override GameObject Create(GameObject target)
        {
            GameObject root = Create();
            Utility.SetParentAndAlign(root, target);

            return root;
        }
    }
}
