using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// The project's Button: a uGUI button with a 16x16 "Icon" on its left side, after the "Text".
    /// </summary>
    public class ButtonCreator : UguiButtonCreator
    {
        public override GameObject Create()
        {
            var root = base.Create();

            var icon = UICreator.CreateUIObject("Icon", root);
            new UguiImageCreator().Create(icon);
            var rect = icon.GetComponent<RectTransform>();
            rect.anchorMin = rect.anchorMax = new Vector2(0f, 0.5f);
            rect.sizeDelta = new Vector2(16f, 16f);
            rect.anchoredPosition = new Vector2(14f, 0f);

            return root;
        }
    }
}
