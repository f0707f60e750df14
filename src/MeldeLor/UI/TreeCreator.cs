/*
 * Builds the GameObject hierarchy that Tree expects: a "Tree" root with a scroll view, three
 * hidden row templates (root, node, leaf), a hidden empty "Template" row frame and a hidden
 * standalone "Expander", then adds the Tree component. Tree.Awake and TreeLocalSkinSuite find
 * these children by the name constants here, so names and nesting must stay in step with them. The
 * size and offset constants are also used by Tree for row layout.
 */
using MeldeLor.UI.Extension;
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI {
    public class TreeCreator : ControlCreator {
        /// <summary>
        /// Height 25 is the vertical step between rows in Tree.SetTreeViewItem. It is a mutable
        /// static, so a change affects every tree.
        /// </summary>
        public static Vector2 TemplateSize = new Vector2(112, 25);

        /// <summary>
        /// The scroll view's size and the ScrollViewExtend fixed size. Height is also the minimum
        /// content height in Tree.UpdateContent.
        /// </summary>
        public const int Width = 180;
        public const int Height = 300;

        /// <summary>
        /// These names serve both as child GameObject names and as pool keys in Tree.
        /// </summary>
        public const string Template = "Template";

        public const string RootTemplate = "RootTemplate";
        public const string NodeTemplate = "NodeTemplate";
        public const string LeafTemplate = "LeafTemplate";

        public const string Expanded = "Expanded";
        public const string Collapsed = "Collapsed";

        /// <summary>
        /// The x of depth 1 rows. The expander sits 24 left of a row's left edge and is 16 wide, so
        /// in a row at 32 it spans 8 to 24.
        /// </summary>
        public const int TemplateStartOffset = 32;
        public const int ExpanderSize = 16;

        public override GameObject Create() {
            Vector2 preferSize = new Vector2(Width, Height);

            GameObject uiObj = UICreator.CreateUIElementRoot("Tree", preferSize);

            GameObject scrollView = new ScrollviewCreator().Create();
            Utility.SetParentAndAlign(scrollView, uiObj);

            RectTransform scrollRect = scrollView.transform as RectTransform;
            // Anchoring and pivoting at the top left makes the scroll view hang from the tree's
            // top-left corner at the preferred size.
            scrollRect.anchorMin = new Vector2(0, 1);
            scrollRect.anchorMax = new Vector2(0, 1);
            scrollRect.pivot = new Vector2(0, 1);
            scrollRect.sizeDelta = preferSize;

            GameObject rootTemplate = CreateTemplate(RootTemplate, "根节点");
            Utility.SetParentAndAlign(rootTemplate, uiObj);
            (rootTemplate.transform as RectTransform).anchoredPosition = new Vector2(TemplateStartOffset, 0);
            rootTemplate.gameObject.SetActive(false);

            GameObject nodeTemplate = CreateTemplate(NodeTemplate, "子节点");
            Utility.SetParentAndAlign(nodeTemplate, uiObj);
            (nodeTemplate.transform as RectTransform).anchoredPosition = new Vector2(TemplateStartOffset + 15, -25);
            nodeTemplate.gameObject.SetActive(false);

            GameObject leafTemplate = CreateTemplate(LeafTemplate, "叶节点");
            Utility.SetParentAndAlign(leafTemplate, uiObj);
            (leafTemplate.transform as RectTransform).anchoredPosition = new Vector2(TemplateStartOffset + 30, -50);
            leafTemplate.gameObject.SetActive(false);

            // An empty 112x25 element anchored at the top left. Tree fills Content with pooled
            // copies of it and places one node template inside each.
            GameObject templeate = UICreator.CreateUIElementRoot(Template, TemplateSize);
            Utility.SetParentAndAlign(templeate, uiObj);
            RectTransform templateRect = templeate.transform as RectTransform;
            templateRect.anchoredPosition = new Vector2(0, 0);
            templateRect.anchorMin = new Vector2(0, 1);
            templateRect.anchorMax = new Vector2(0, 1);
            templateRect.pivot = new Vector2(0, 1);
            templeate.SetActive(false);

            // Kept hidden. Tree reads its two images as the current expand and collapse icons.
            GameObject expander = CreateExpander();
            Utility.SetParentAndAlign(expander, uiObj);
            expander.SetActive(false);

            // Added only after all children exist, because Unity runs Awake when the component is
            // added to an active object, and Tree's Awake looks the children up by name.
            uiObj.AddComponent<Tree>();
            return uiObj;
        }

        public override GameObject Create(GameObject target) {
            GameObject uiObj = Create();
            Utility.SetParentAndAlign(uiObj, target);
            return uiObj;
        }

        /// <summary>
        /// Turns a stock button into a row. Normal and disabled colors are fully transparent, so
        /// the row has no visible background except the tint of its other states. An expander goes
        /// to the left, and the Icon and Text children are anchored at the left middle.
        /// </summary>
        private GameObject CreateTemplate(string name, string textConent) {
            GameObject template = new ButtonCreator().Create();
            template.name = name;

            RectTransform rect = template.transform as RectTransform;
            rect.anchorMin = new Vector2(0, 1);
            rect.anchorMax = new Vector2(0, 1);
            rect.pivot = new Vector2(0, 1);
            rect.sizeDelta = TemplateSize;
            rect.anchoredPosition = new Vector2(TemplateStartOffset, 0);

            var templateBtn = template.GetComponent<Selectable>();
            templateBtn.transition = Selectable.Transition.ColorTint;
            // ColorBlock is a struct, so it is copied out, edited and assigned back for the change
            // to take effect.
            UnityEngine.UI.ColorBlock color = template.GetComponent<Selectable>().colors;
            color.normalColor = new Color(1, 1, 1,0);
            color.disabledColor = new Color(1, 1, 1,0);
            template.GetComponent<Selectable>().colors = color;

            var expander = CreateExpander();
            Utility.SetParentAndAlign(expander, template);

            RectTransform iconRect = rect.Find("Icon") as RectTransform;
            iconRect.anchorMin = new Vector2(0, 0.5f);
            iconRect.anchorMax = new Vector2(0, 0.5f);
            iconRect.pivot = new Vector2(0, 0.5f);
            iconRect.anchoredPosition = new Vector2(0, 0);

            Text txt = rect.Find("Text").GetComponent<Text>();
            txt.alignment = TextAnchor.MiddleLeft;
            txt.rectTransform.anchorMin = new Vector2(0, 0.5f);
            txt.rectTransform.anchorMax = new Vector2(0, 0.5f);
            txt.rectTransform.pivot = new Vector2(0, 0.5f);
            txt.rectTransform.sizeDelta = new Vector2(80, 25);
            txt.rectTransform.anchoredPosition = new Vector2(0, 0);
            txt.text = textConent;

            return template;
        }

        /// <summary>
        /// A 16x16 holder anchored at its parent's left middle and pushed 24 units left. It holds
        /// two overlapping buttons named Expanded and Collapsed with their labels hidden.
        /// </summary>
        private GameObject CreateExpander() {
            GameObject expander = UICreator.CreateUIElementRoot("Expander", new Vector2(ExpanderSize, ExpanderSize));
            RectTransform rect = expander.transform as RectTransform;
            rect.anchorMin = new Vector2(0, 0.5f);
            rect.anchorMax = new Vector2(0, 0.5f);
            rect.pivot = new Vector2(0, 0.5f);
            rect.anchoredPosition = new Vector2(-24, 0);

            UguiButtonCreator creator = new UguiButtonCreator();
            GameObject expanded = creator.Create();
            expanded.name = Expanded;
            Utility.SetParentAndAlign(expanded, expander);
            (expanded.transform as RectTransform).sizeDelta = new Vector2(ExpanderSize, ExpanderSize);
            expanded.transform.Find("Text").gameObject.SetActive(false);

            GameObject collapsed = creator.Create();
            collapsed.name = Collapsed;
            Utility.SetParentAndAlign(collapsed, expander);
            (collapsed.transform as RectTransform).sizeDelta = new Vector2(ExpanderSize, ExpanderSize);
            collapsed.transform.Find("Text").gameObject.SetActive(false);

            return expander;
        }


    }
}
