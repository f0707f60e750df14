/*
 * Builds the text pagination style: a 120 by 30 centred node named TextStyle. It holds a stretched
 * button and a stretched integer-only input field, both with their background images hidden. The
 * input field starts inactive, and PageInputController is added last, so its OnEnable finds the
 * button, the label and the field already in place.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    internal static class TextStyleCreator
    {
        public static GameObject Create(GameObject root)
        {
            var imageCreator = new ImageCreator();

            var textButtonCreator = new UguiButtonCreator();
            var inputCreator = new UguiInputFieldCreator();

            var pageAreaGo = imageCreator.Create();
            pageAreaGo.name = "TextStyle";
            Utility.SetParentAndAlign(pageAreaGo, root);
            var rt = pageAreaGo.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(120, 30);

            var btn = textButtonCreator.Create();
            Utility.SetParentAndAlign(btn, pageAreaGo);
            btn.GetComponent<Image>().enabled = false;
            var btnrt = btn.GetComponent<RectTransform>();
            // Anchors from zero to one with a zero sizeDelta stretch the child to fill the 120 by
            // 30 area exactly.
            btnrt.anchorMin = Vector2.zero;
            btnrt.anchorMax = Vector2.one;
            btnrt.sizeDelta = Vector2.zero;

            var inputField = inputCreator.Create();
            Utility.SetParentAndAlign(inputField, pageAreaGo);
            inputField.GetComponent<Image>().enabled = false;
            var input = inputField.GetComponent<InputField>();
            input.contentType = InputField.ContentType.IntegerNumber;
            var placeholder = input.placeholder;
            // The placeholder is detached and deactivated, which also stops the later
            // GetComponentInChildren<Text>() from returning it.
            input.placeholder = null;
            placeholder.gameObject.SetActive(false);
            var inputFieldRect = inputField.GetComponent<RectTransform>();
            inputFieldRect.anchorMin = Vector2.zero;
            inputFieldRect.anchorMax = Vector2.one;
            inputFieldRect.sizeDelta = Vector2.zero;
            var text = inputField.GetComponentInChildren<Text>();
            text.alignment = TextAnchor.MiddleCenter; // 设置居中
            inputField.gameObject.SetActive(false);
            pageAreaGo.AddComponent<PageInputController>();

            return pageAreaGo;
        }
    }
}
