using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI.Editor
{
    /// <summary>
    /// Base of the project's toggles. While the toggle is on but not interactable, the grey
    /// checkmark "Background/CheckmarkGary" is shown over the checkmark.
    /// </summary>
    [RequireComponent(typeof(Toggle))]
    public class CustomToggle : MonoBehaviour
    {
        private Toggle _toggle;
        private Transform _checkmarkGary;

        private void Awake()
        {
            _toggle = GetComponent<Toggle>();
            _checkmarkGary = transform.Find("Background/CheckmarkGary");
        }

        private void Update()
        {
            if (_checkmarkGary != null)
                _checkmarkGary.gameObject.SetActive(_toggle.isOn && !_toggle.IsInteractable());
        }
    }
}
