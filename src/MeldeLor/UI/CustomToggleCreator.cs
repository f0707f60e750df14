using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI.Editor
{
    /// <summary>
    /// Base of the creators of the project's toggles: a uGUI toggle under the given name with a
    /// grey checkmark "Background/CheckmarkGary" beside the checkmark, hidden until CustomToggle
    /// shows it.
    /// </summary>
    public abstract class CustomToggleCreator : ControlCreator
    {
        protected GameObject Create(string name)
        {
            var go = new UguiToggleCreator().Create();
            go.name = name;

            var checkmark = go.transform.Find("Background/Checkmark") as RectTransform;
            var gary = UICreator.CreateUIObject("CheckmarkGary", checkmark.parent.gameObject);
            gary.AddComponent<Image>();
            gary.GetComponent<RectTransform>().sizeDelta = checkmark.sizeDelta;
            gary.SetActive(false);

            return go;
        }
    }
}
