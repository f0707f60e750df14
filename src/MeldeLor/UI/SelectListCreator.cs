/*
 * Builds the SelectList control hierarchy out of other creators. Create() makes a 154x30 root,
 * fills it through Create(target), then adds the SelectList component. Create(target) adds a
 * top-anchored Background that stacks its children vertically and sizes itself to them, plus a
 * hidden Template item made by CreateSelectListItem. The item is a toggle restyled through
 * CommonSet, with a checkmark at its left, a label over the rest, and label colors set per state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class SelectListCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var go = UICreator.CreateUIElementRoot("SelectList", new Vector2(154, 30));
            // The children are built first, so SelectList is added to a root that already holds
            // Background and Template.
            Create(go);
            go.AddComponent<SelectList>();

            return go;
        }

        public override GameObject Create(GameObject target)
        {
            var uguiCreator = new UguiImageCreator();
            var background = uguiCreator.Create();
            background.name = "Background";
            // Sliced keeps the sprite border intact while the panel is stretched to fit its
            // content.
            background.GetComponent<Image>().type = Image.Type.Sliced;
            Utility.SetParentAndAlign(background, target);

            var bgRectTransform = background.transform as RectTransform;
            // Pivot at top centre with both anchors on the top edge, so the panel grows downward
            // from the top as ContentSizeFitter sets its height.
            bgRectTransform.pivot = new Vector2(0.5f, 1f);
            bgRectTransform.anchorMin = new Vector2(0, 1);
            bgRectTransform.anchorMax = new Vector2(1, 1);

            var layoutGroup = background.AddComponent<VerticalLayoutGroup>();
            // Two units of padding on each side: a child item with preferred width 152 makes the
            // panel 152 + 2 + 2 = 156 wide.
            layoutGroup.padding = new RectOffset(2, 2, 2, 2);
            var contentSizeFitter = background.AddComponent<ContentSizeFitter>();
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

            var selectListItem = CreateSelectListItem();
            selectListItem.name = "Template";
            // Parented to the root, not to Background, so the layout group does not arrange or
            // size the template.
            Utility.SetParentAndAlign(selectListItem, target);
            var layoutElement = selectListItem.AddComponent<LayoutElement>();
            layoutElement.preferredWidth = 152;
            layoutElement.preferredHeight = 30;

            // Moved far off and scaled to zero, so the template stays active but out of sight.
            selectListItem.transform.position = new Vector3(100000, 100000);
            selectListItem.transform.localScale = Vector3.zero;

            return target;
        }

        public GameObject CreateSelectListItem()
        {
            var toggleCreator = new UguiToggleCreator();
            var go = toggleCreator.Create();
            // The item is centred and sized 152x30, matching the template's layout element.
            CommonSet(go, new Vector2(0.5f, 0.5f), "SelectListItem", new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f),
                new Vector2(0, 0), new Vector3(1f, 1f, 1f), new Quaternion(0f, 0f, 0f, 1f), new Vector2(152f, 30f));

            SetBackground(go.transform);
            SetCheckmark(go.transform);
            SetLabel(go.transform);

            //SelectableColorChange
            var labelColor = go.GetComponentInChildren<TextSelectableColor>();
            // Gray when normal, the same blue for highlight and press, light gray when disabled.
            labelColor.ColorBlock.NormalColor = new Color32(102, 102, 102, 255);
            labelColor.ColorBlock.HightLightColor = labelColor.ColorBlock.PressColor = new Color32(64, 158, 255, 255);
            labelColor.ColorBlock.DisableColor = new Color32(198, 198, 198, 255);
            // Relies on the child named Label that SetLabel has just found and renamed.
            labelColor.TargetText = go.transform.Find("Label").GetComponent<Text>();
            labelColor.TargetText.alignment = TextAnchor.MiddleLeft;
            labelColor.TargetText.text = "选择选项";

            return go;
        }

        private void SetBackground(Transform item)
        {
            // Anchors over the whole item with zero sizeDelta, so the background fills the item
            // exactly.
            var background = item.Find("Background").gameObject;
            CommonSet(background, new Vector2(0.5f, 0.5f), "Background", new Vector2(0, 0), new Vector2(1f, 1f),
                new Vector2(0, 0), new Vector3(1f, 1f, 1f), new Quaternion(0f, 0f, 0f, 1f), new Vector2(0, 0));
        }

        private void SetCheckmark(Transform item)
        {
            var checkmark = item.Find("Background/Checkmark").gameObject;
            // Pivot and anchors at the left middle with x 8: on a 152-wide item, the 16x16
            // checkmark spans x 8 to 24 from the left edge.
            CommonSet(checkmark, new Vector2(0f, 0.5f), "Checkmark", new Vector2(0, .5f), new Vector2(0, .5f),
                new Vector2(8, 0), new Vector3(1f, 1f, 1f), new Quaternion(0f, 0f, 0f, 1f), new Vector2(16, 16));
        }

        private void SetLabel(Transform item)
        {
            var label = item.Find("Label").gameObject;
            // CommonSet first gives the label a fixed 118 width; the lines below replace that with
            // anchors stretched across the item.
            CommonSet(label, new Vector2(0.5f, 0.5f), "Label", new Vector2(0, 0.5f), new Vector2(0, 0.5f),
                new Vector2(32, 0), new Vector3(1f, 1f, 1f), new Quaternion(0f, 0f, 0f, 1f), new Vector2(118f, 30f));

            RectTransform labelRectTransform = label.gameObject.GetComponent<RectTransform>();
            labelRectTransform.anchorMin = new Vector2(0, 0.5f);
            labelRectTransform.anchorMax = new Vector2(1, 0.5f);
            // Trace for a 152-wide item: the label starts 34 in from the left and stops 2 short of
            // the right, so it is 116 wide and 30 high. The sizeDelta of (-36, 30) below agrees
            // with these offsets, so it leaves them unchanged.
            labelRectTransform.offsetMin = new Vector2(34, -15);
            labelRectTransform.offsetMax = new Vector2(-2, 15);
            labelRectTransform.sizeDelta = new Vector2(-36, 30);
        }

        private void CommonSet(GameObject go, Vector2 pivot, string name, Vector2 anchorMin, Vector2 anchorMax,
            Vector2 anchoredPosition3D, Vector3 localScale, Quaternion rotation, Vector2 sizeDelta)
        {
            // The name set on the RectTransform renames its GameObject. The Vector2 position is
            // widened with z = 0. rotation is the world rotation, so the identity value leaves the
            // object unrotated whatever its parents are.
            RectTransform rectTransform = go.gameObject.GetComponent<RectTransform>();
            rectTransform.pivot = pivot;
            rectTransform.name = name;
            rectTransform.anchorMin = anchorMin;
            rectTransform.anchorMax = anchorMax;
            rectTransform.anchoredPosition3D = anchoredPosition3D;
            rectTransform.localScale = localScale;
            rectTransform.rotation = rotation;
            rectTransform.sizeDelta = sizeDelta;
        }
    }
}
