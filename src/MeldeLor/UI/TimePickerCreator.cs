using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Builds the tree TimePicker looks up: the "InputField" with its "CleanButton" and "Icon", the
    /// "PickerPanel" below it with the hour, minute and second lists side by side and the AM/PM
    /// "ExtendPanel" at its right, and the row "Template".
    /// </summary>
    public class TimePickerCreator : ControlCreator
    {
        private const float ListWidth = 60f;
        private const float ListHeight = 200f;
        private const float RowHeight = 40f;

        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("TimePicker", UIConfig.ThickElementSize);

            var input = new UguiInputFieldCreator().Create(root);
            // The clean button and the icon share the right end of the field: the button shows
            // while the picker is open, the icon while it is closed.
            var clean = UICreator.CreateButton("CleanButton", input, string.Empty);
            SetAtRightEnd(clean);
            clean.SetActive(false);
            var icon = UICreator.CreateUIObject("Icon", input);
            icon.AddComponent<Image>();
            SetAtRightEnd(icon);

            // The panel hangs below the field and is as wide as the three lists.
            var panel = UICreator.CreateUIObject("PickerPanel", root.transform, new Vector2(ListWidth * 3, ListHeight));
            UICreator.AddSlicedImage(panel, UIConfig.DefaultSelectableColor);
            var panelRect = panel.GetComponent<RectTransform>();
            panelRect.anchorMin = panelRect.anchorMax = new Vector2(0f, 0f);
            panelRect.pivot = new Vector2(0f, 1f);

            var names = new[] { "HourView", "MinuteView", "SecondView" };
            for (int i = 0; i < names.Length; i++)
                CreateList(names[i], panel, i);

            var extend = UICreator.CreateUIObject("ExtendPanel", panel.transform, new Vector2(ListWidth, UIConfig.ThinHeight * 2));
            UICreator.AddSlicedImage(extend, UIConfig.DefaultSelectableColor);
            var extendRect = extend.GetComponent<RectTransform>();
            extendRect.anchorMin = extendRect.anchorMax = Vector2.one;
            extendRect.pivot = new Vector2(0f, 1f);
            var group = extend.AddComponent<ToggleGroup>();
            CreateToggle("AmToggle", TimePicker.TimeData.Am, extend, group, 0f);
            CreateToggle("PmToggle", TimePicker.TimeData.Pm, extend, group, -UIConfig.ThinHeight);

            // A row spans the list's width; TimePicker reads its height from sizeDelta.y.
            var template = new UguiButtonCreator().Create(root);
            template.name = "Template";
            var templateRect = template.GetComponent<RectTransform>();
            templateRect.anchorMin = new Vector2(0f, 1f);
            templateRect.anchorMax = Vector2.one;
            templateRect.pivot = new Vector2(0.5f, 1f);
            templateRect.sizeDelta = new Vector2(0f, RowHeight);

            root.AddComponent<TimePicker>();
            // Awake reads the template's Text while it is active; its rows are shown as they are
            // filled, so the template itself is then hidden.
            template.SetActive(false);
            return root;
        }

        private static void SetAtRightEnd(GameObject go)
        {
            var rect = go.GetComponent<RectTransform>();
            rect.anchorMin = rect.anchorMax = new Vector2(1f, 0.5f);
            rect.anchoredPosition = new Vector2(-15f, 0f);
            rect.sizeDelta = new Vector2(UIConfig.ThinHeight, UIConfig.ThinHeight);
        }

        private static void CreateList(string name, GameObject panel, int column)
        {
            var view = new ScrollviewCreator().Create(panel);
            view.name = name;
            UICreator.Place(view, new Vector2(0f, 1f), new Vector2(ListWidth * column, 0f), new Vector2(ListWidth, ListHeight));
        }

        private static void CreateToggle(string name, string label, GameObject extend, ToggleGroup group, float y)
        {
            var go = new UguiToggleCreator().Create(extend);
            go.name = name;
            UICreator.Place(go, new Vector2(0f, 1f), new Vector2(0f, y), new Vector2(ListWidth, UIConfig.ThinHeight));
            go.transform.Find("Label").GetComponent<Text>().text = label;
            var toggle = go.GetComponent<Toggle>();
            // A new time is AM, so only the AM toggle starts on.
            toggle.isOn = name == "AmToggle";
            toggle.group = group;
        }
    }
}
