/*
 * Builds a dropdown whose parts are found by fixed names. Create makes the root, the caption and
 * the arrow, and has CreateTemplate turn a fresh scroll view into the option list. It then adds
 * one item row under the list's content and hands the template, caption and item label to the
 * Dropdown component. CreateTemplate finds children by the names UguiScrollViewCreator gives them
 * ("Viewport/Content", "Scrollbar Horizontal", "Scrollbar Vertical"), so renaming any of them
 * makes Find return null and the build throw. The three starting options are added last, once the
 * template and the texts are wired.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A uGUI Dropdown: the caption "Label", an "Arrow", and the hidden list "Template", a scroll
    /// view with a vertical "Scrollbar" whose "Viewport/Content/Item" toggle is copied once per
    /// option.
    /// </summary>
    public class UguiDropdownCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("Dropdown", UIConfig.ThickElementSize);
            UICreator.AddSlicedImage(root, UIConfig.DefaultSelectableColor);
            var dropdown = root.AddComponent<Dropdown>();
            Utility.SetDefaultColorTransitionValues(dropdown);

            var label = UICreator.AddText(UICreator.CreateUIObject("Label", root), string.Empty);
            label.alignment = TextAnchor.MiddleLeft;
            // The label's insets keep it clear of the arrow on the right.
            UICreator.Stretch(label.rectTransform, new Vector2(10f, 6f), new Vector2(-25f, -7f));

            var arrow = UICreator.CreateUIObject("Arrow", root);
            arrow.AddComponent<Image>();
            var arrowRect = arrow.GetComponent<RectTransform>();
            // The arrow is anchored to the middle of the right edge, 20 by 20 and 15 in. With a
            // centred pivot it covers 5 to 25 units from the right edge, and the label's -25 ends
            // where the arrow begins.
            arrowRect.anchorMin = arrowRect.anchorMax = new Vector2(1f, 0.5f);
            arrowRect.sizeDelta = new Vector2(20f, 20f);
            arrowRect.anchoredPosition = new Vector2(-15f, 0f);

            var template = CreateTemplate(root);
            var content = template.transform.Find("Viewport/Content").gameObject;

            // One item row; the dropdown copies it for each option.
            var item = UICreator.CreateUIObject("Item", content);
            var itemRect = item.GetComponent<RectTransform>();
            // The anchors span the full width at the content's vertical middle, so an x of 0 makes
            // the row as wide as the content, and ThinHeight sets its height.
            itemRect.anchorMin = new Vector2(0f, 0.5f);
            itemRect.anchorMax = new Vector2(1f, 0.5f);
            itemRect.sizeDelta = new Vector2(0f, UIConfig.ThinHeight);
            var itemToggle = item.AddComponent<Toggle>();

            var itemBackground = UICreator.CreateUIObject("Item Background", item).AddComponent<Image>();
            UICreator.Stretch(itemBackground.rectTransform, Vector2.zero, Vector2.zero);

            var itemCheckmark = UICreator.CreateUIObject("Item Checkmark", item).AddComponent<Image>();
            var checkmarkRect = itemCheckmark.rectTransform;
            checkmarkRect.anchorMin = checkmarkRect.anchorMax = new Vector2(0f, 0.5f);
            checkmarkRect.sizeDelta = new Vector2(UIConfig.ThinHeight, UIConfig.ThinHeight);
            checkmarkRect.anchoredPosition = new Vector2(10f, 0f);

            var itemLabel = UICreator.AddText(UICreator.CreateUIObject("Item Label", item), "Option A");
            itemLabel.alignment = TextAnchor.MiddleLeft;
            UICreator.Stretch(itemLabel.rectTransform, new Vector2(20f, 1f), new Vector2(-10f, -2f));

            // The background takes the hover and press tints, and the checkmark is shown or hidden
            // with isOn.
            itemToggle.targetGraphic = itemBackground;
            itemToggle.graphic = itemCheckmark;
            itemToggle.isOn = true;

            // Kept hidden; the dropdown shows its own copy of it when opened.
            template.SetActive(false);

            dropdown.template = template.GetComponent<RectTransform>();
            dropdown.captionText = label;
            // The dropdown writes each option's text into itemText of every copied row, and the
            // chosen option's text into captionText.
            dropdown.itemText = itemLabel;
            dropdown.AddOptions(new List<string> { "Option A", "Option B", "Option C" });

            return root;
        }

        /// <summary>
        /// The list is a uGUI scroll view without the horizontal scrollbar, hanging below the
        /// dropdown.
        /// </summary>
        private static GameObject CreateTemplate(GameObject root)
        {
            var template = new UguiScrollViewCreator().Create();
            template.name = "Template";
            Utility.SetParentAndAlign(template, root);
            // Removed at once rather than at the end of the frame, so the following Find no longer
            // sees it.
            Object.DestroyImmediate(template.transform.Find("Scrollbar Horizontal").gameObject);
            template.transform.Find("Scrollbar Vertical").name = "Scrollbar";

            var scrollRect = template.GetComponent<ScrollRect>();
            scrollRect.horizontal = false;
            // Clamped stops the list at its ends with no elastic overshoot.
            scrollRect.movementType = ScrollRect.MovementType.Clamped;

            var templateRect = template.GetComponent<RectTransform>();
            // Anchored along the dropdown's bottom edge across its full width, with the pivot at
            // its top. The list's top therefore sits 2 units above that edge and hangs 150 units
            // down.
            templateRect.anchorMin = Vector2.zero;
            templateRect.anchorMax = new Vector2(1f, 0f);
            templateRect.pivot = new Vector2(0.5f, 1f);
            templateRect.anchoredPosition = new Vector2(0f, 2f);
            templateRect.sizeDelta = new Vector2(0f, 150f);

            var contentRect = scrollRect.content;
            // The content grows downward from its top, and 28 is its starting height.
            contentRect.pivot = new Vector2(0.5f, 1f);
            contentRect.sizeDelta = new Vector2(0f, 28f);

            return template;
        }
    }
}
