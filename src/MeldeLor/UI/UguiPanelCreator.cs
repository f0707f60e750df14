/*
 * Creates a panel that fills its parent, with a sliced Image tinted in the configured panel
 * colour. Anchors at 0 and 1, with zero size delta and zero position, stretch it edge to edge.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class UguiPanelCreator : ControlCreator
    {
        public override GameObject Create()
        {
            GameObject panel = UICreator.CreateUIElementRoot("Panel", UIConfig.ThickElementSize);

            RectTransform panelRect = panel.GetComponent<RectTransform>();
            panelRect.anchorMin = Vector2.zero;
            panelRect.anchorMax = Vector2.one;
            panelRect.anchoredPosition = Vector2.zero;
            panelRect.sizeDelta = Vector2.zero;

            Image panelImage = panel.AddComponent<Image>();
            panelImage.type = Image.Type.Sliced;
            panelImage.color = UIConfig.PanelColor;

            return panel;
        }
    }
}
