/*
 * Builds a toast: a sliced background that resizes to fit its contents, holding a hidden 16×16
 * icon and a black text label laid out in a row, with a Toast component added at the end. The
 * parameterless Create makes a new root named Toast and passes it to Create(root), which adds the
 * same parts to any given object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 创建吐司
    /// </summary>
    public class ToastCreator : ControlCreator
    {
        private const string ControlName = "Toast";

        public override GameObject Create()
        {
            GameObject root = new GameObject(ControlName);
            return Create(root);
        }
        
        public override GameObject Create(GameObject root)
        {

            // Preferred fitting on both axes, together with the layout group, makes the root
            // follow its children plus padding. With the icon hidden, the width is at least 8 +
            // 150 + 8 = 166 and the height at least 8 + 25 + 8 = 41.
            ContentSizeFitter fitter = root.AddComponent<ContentSizeFitter>();
            fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

            HorizontalLayoutGroup layout = root.AddComponent<HorizontalLayoutGroup>();
            layout.padding = new RectOffset(8, 8, 8, 8);
            layout.spacing = 8;
            layout.childAlignment = TextAnchor.MiddleCenter;
            layout.childControlWidth = true;
            
            Image image = root.AddComponent<Image>();
            image.raycastTarget = false;
            image.type = Image.Type.Sliced;

            GameObject icon = new GameObject("Icon");
            Image iconImage = icon.AddComponent<Image>();
            iconImage.raycastTarget = false;
            var iconTransform = icon.GetComponent<RectTransform>();
            iconTransform.sizeDelta = new Vector2(16, 16);

            icon.transform.SetParent(root.transform);
            // Layout groups skip inactive children, so the icon takes no space or spacing until it
            // is activated.
            icon.SetActive(false);

            GameObject text = new GameObject("Text");
            Text textComp = text.AddComponent<Text>();
            textComp.raycastTarget = false;
            textComp.alignment = TextAnchor.MiddleCenter;

            textComp.font = Font.CreateDynamicFontFromOSFont("Arial", 14);
            textComp.color = Color.black;
            textComp.text = ControlName;

            text.transform.SetParent(root.transform);
            var textLayout = text.AddComponent<LayoutElement>();
            // These minimums keep the label at least 150×25 even for short text, since the fitter
            // uses the preferred size and that is never below the minimum.
            textLayout.minWidth = 150;
            textLayout.minHeight = 25f;

            // Added last, after the icon and text children are in place under the root.
            root.AddComponent<Toast>();
            return root;
        }
    }
}
