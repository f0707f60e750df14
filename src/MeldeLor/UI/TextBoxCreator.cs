/*
 * Assembles a rich text input box: a root sized to UIConfig.ThickElementSize that holds a sliced
 * background image, a RichInputField, text and placeholder children, and a vertical scrollbar. The
 * children are created first and are assigned to the input field only at the end, after their
 * rects are laid out.
 */
using RichText.InputField;
using RichText.Core;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace MeldeLor.UI
{
    public class TextBoxCreator : ControlCreator
    {
        public override GameObject Create()
        {
            GameObject root = UICreator.CreateUIElementRoot("TextBox", UIConfig.ThickElementSize);

            // Placeholder is created before Text, so it comes earlier in the sibling order and is
            // drawn underneath.
            GameObject childPlaceholder = UICreator.CreateUIObject("Placeholder", root);
            GameObject childText = UICreator.CreateUIObject("Text", root);

            ImageCreator imageCreator = new ImageCreator();
            var backgroundGo = imageCreator.Create(root);
            Image background = backgroundGo.GetComponent<Image>();
            background.type = Image.Type.Sliced;
            background.color = UIConfig.DefaultSelectableColor;

            RichInputField inputField = root.AddComponent<RichInputField>();
            Utility.SetDefaultColorTransitionValues(inputField);

            Navigation navigation = inputField.navigation;
            // With navigation set to None, keyboard or gamepad navigation neither moves into this
            // field nor out of it.
            navigation.mode = Navigation.Mode.None;
            inputField.navigation = navigation;

            ContentSizeFitter contentSizeFitter = inputField.GetComponent<ContentSizeFitter>();
            // Disabling the fitter stops it from resizing the root to its content, so the box
            // keeps the size it was created with.
            contentSizeFitter.enabled = false;

            RichTextCreator richTextCreator = new RichTextCreator();
            RichText.Core.RichText text = richTextCreator.Create(childText).GetComponent<RichText.Core.RichText>();
            text.Text = string.Empty;

            RichText.Core.RichText placeholder = richTextCreator.Create(childPlaceholder).GetComponent<RichText.Core.RichText>();
            placeholder.Text = "请输入内容";
            placeholder.FontStyle = FontStyle.Normal;
            // Overflow keeps the placeholder on one line instead of wrapping it inside the text
            // area.
            placeholder.HorizontalOverflow = HorizontalWrapMode.Overflow;
            Color placeholderColor = text.color;
            // The placeholder reuses the text color at half its alpha; for example, an alpha of 1
            // becomes 0.5.
            placeholderColor.a *= 0.5f;
            placeholder.color = placeholderColor;

            UguiScrollbarCreator uguiScrollbarCreator = new UguiScrollbarCreator();
            Scrollbar scrollbar = uguiScrollbarCreator.Create().GetComponent<Scrollbar>();
            Utility.SetParentAndAlign(scrollbar.gameObject, root);

            // A TopToBottom scrollbar that stays visible all the time scrolls the field's content
            // vertically.
            scrollbar.direction = Scrollbar.Direction.TopToBottom;
            inputField.verticalScrollbar = scrollbar;
            inputField.verticalScrollbarVisibility = RichInputField.ScrollbarVisibility.Permanent;

            RectTransform textRectTransform = childText.GetComponent<RectTransform>();
            textRectTransform.anchorMin = Vector2.zero;
            textRectTransform.anchorMax = Vector2.one;
            textRectTransform.sizeDelta = Vector2.zero;

            // Both text rects stretch with the root, inset 10 on the left and right, 6 at the
            // bottom and 7 at the top, so the text and the placeholder line up exactly.
            textRectTransform.offsetMin = new Vector2(10, 6);
            textRectTransform.offsetMax = new Vector2(-10, -7);

            RectTransform placeholderRectTransform = childPlaceholder.GetComponent<RectTransform>();
            placeholderRectTransform.anchorMin = Vector2.zero;
            placeholderRectTransform.anchorMax = Vector2.one;
            placeholderRectTransform.sizeDelta = Vector2.zero;

            placeholderRectTransform.offsetMin = new Vector2(10, 6);
            placeholderRectTransform.offsetMax = new Vector2(-10, -7);

            RectTransform scrollbarRectTransform = scrollbar.GetComponent<RectTransform>();
            scrollbarRectTransform.anchorMin = new Vector2(1f, 0.0f);
            scrollbarRectTransform.anchorMax = new Vector2(1f, 1f);
            // The anchors sit on the right edge and the pivot x is 0, so once the width of 20 is
            // set the scrollbar extends outward to the right of the box at full height.
            scrollbarRectTransform.pivot = new Vector2(0, 0.5f);
            scrollbarRectTransform.offsetMin = new Vector2(0.0f, 0.0f);
            scrollbarRectTransform.offsetMax = new Vector2(0, 0);
            scrollbarRectTransform.sizeDelta = new Vector2(20, scrollbarRectTransform.sizeDelta.y);

            inputField.TextComponent = text;
            inputField.Placeholder = placeholder;

            return root;
        }
    }
}
