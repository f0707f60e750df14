/*
 * Builds one tab option as a uGUI toggle. The background, checkmark and label are stretched to
 * fill the root and their sprites cleared, so plain colors show. The root starts at
 * TabControlDefine.OptionSize, off, at zero local position and unit scale. It gets a
 * LayoutElement, a HorizontalLayoutGroup, a ContentSizeFitter and an OptionSizeChangeDetector.
 * OptionSizeProcessor later rewrites that LayoutElement's minimum size, and
 * OptionSizeTypeProcessor reconfigures that HorizontalLayoutGroup, so both must stay on the
 * returned object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    [System.Serializable]
    public class OptionCreator : ControlCreator
    {
        public override GameObject Create()
        {
            UguiToggleCreator toggleCreator = new UguiToggleCreator();
            var root = toggleCreator.Create();
            root.name = "Toggle";
            var toggle = root.GetComponent<Toggle>();
            var bgImage = toggle.targetGraphic.GetComponent<Image>();
            var bgRectTransform = bgImage.GetComponent<RectTransform>();
            UpdateRectTransform(bgRectTransform);
            bgImage.sprite = null;

            // The root's HorizontalLayoutGroup would otherwise place the background as a child;
            // ignoring layout keeps it stretched by its anchors behind the label.
            LayoutElement bgLayoutElement = bgImage.gameObject.AddComponent<LayoutElement>();
            bgLayoutElement.ignoreLayout = true;

            var checkImage = toggle.graphic.GetComponent<Image>();
            var checkRectTransform = checkImage.GetComponent<RectTransform>();
            UpdateRectTransform(checkRectTransform);
            // With the sprite cleared, the checkmark shows as a plain opaque white rectangle.
            checkImage.color = new Color(1, 1, 1, 1);
            checkImage.sprite = null;
            var label = root.GetComponentInChildren<Text>();
            label.alignment = TextAnchor.MiddleCenter;
            var labelRectTransform = label.GetComponent<RectTransform>();
            UpdateRectTransform(labelRectTransform);

            toggle.isOn = false;
            root.transform.localPosition = Vector3.zero;
            root.transform.localScale = Vector3.one;

            var optionSize = TabControlDefine.OptionSize;
            var layoutElement = root.AddComponent<LayoutElement>();
            layoutElement.minWidth = optionSize.x;
            layoutElement.minHeight = optionSize.y;
            var rectTransform = root.GetComponent<RectTransform>();
            rectTransform.sizeDelta = optionSize;

            HorizontalLayoutGroup group = root.AddComponent<HorizontalLayoutGroup>();
            group.childControlHeight = true;
            group.childControlWidth = true;
            group.childForceExpandHeight = true;
            group.childForceExpandWidth = true;

            var contentSizeFitter = root.AddComponent<ContentSizeFitter>();
            // Width grows to the children's preferred width but never below the 100 minimum;
            // height is left at the sizeDelta value of 40.
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;

            toggle.gameObject.AddComponent<OptionSizeChangeDetector>();

            // The toggle was fetched from root, so this returns the same object as root.
            return toggle.gameObject;
        }

        /// <summary>
        /// Anchors the rect to its parent's full area with zero offsets, so it always covers the
        /// parent.
        /// </summary>
        private void UpdateRectTransform(RectTransform rectTransform)
        {
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.offsetMax = Vector2.zero;
            rectTransform.offsetMin = Vector2.zero;
            rectTransform.anchoredPosition3D = Vector3.zero;
        }
    }
}
