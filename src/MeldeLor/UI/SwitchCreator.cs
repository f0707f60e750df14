/*
 * Builds a switch from a standard uGUI toggle, resized to 92 by 30, with its Background stretched
 * to fill the root and its Checkmark stretched to fill the Background, so the two images overlap
 * exactly.
 */
using UnityEngine;
using UnityEngine.UI;
namespace MeldeLor.UI
{
    public class SwitchCreator : ControlCreator
    {
        public override GameObject Create()
        {
            UguiToggleCreator uguiToggleCreator = new UguiToggleCreator();
            GameObject toggleGo = uguiToggleCreator.Create();
            toggleGo.name = "Switch";

            RectTransform rectTransform = toggleGo.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(92f, 30f);

            RectTransform switchBgRect = toggleGo.transform.Find("Background").GetComponent<RectTransform>();
            switchBgRect.anchorMax = Vector2.one;
            switchBgRect.anchorMin = Vector2.zero;
            switchBgRect.offsetMax = Vector2.zero;
            switchBgRect.offsetMin = Vector2.zero;
            switchBgRect.pivot = new Vector2(0.5f, 0.5f);
            switchBgRect.anchoredPosition3D = Vector3.zero;

            // With both images stretched, toggling shows or hides a full-size Checkmark over the
            // Background instead of a small tick.
            RectTransform switchCheckRect = toggleGo.transform.Find("Background/Checkmark").GetComponent<RectTransform>();
            switchCheckRect.anchorMax = Vector2.one;
            switchCheckRect.anchorMin = Vector2.zero;
            switchCheckRect.offsetMax = Vector2.zero;
            switchCheckRect.offsetMin = Vector2.zero;
            switchCheckRect.pivot = new Vector2(0.5f, 0.5f);
            switchCheckRect.anchoredPosition3D = Vector3.zero;

            Transform labelTransform = toggleGo.transform.Find("Label");
            // The label is hidden rather than removed, so the object keeps the usual toggle
            // hierarchy.
            labelTransform.gameObject.SetActive(false);

            return toggleGo;
        }
    }
}
