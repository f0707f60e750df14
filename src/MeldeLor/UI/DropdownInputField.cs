using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A Dropdown whose picked option is written into an input field, where a value can also be
    /// typed.
    /// </summary>
    public class DropdownInputField : Dropdown
    {
        public XInputField InputField { get; set; }

        protected override void Awake()
        {
            base.Awake();
            onValueChanged.AddListener(OnOptionPicked);
        }

        /// <summary>
        /// -1 means no option is picked, and leaves the field as it is.
        /// </summary>
        private void OnOptionPicked(int index)
        {
            if (InputField && index >= 0)
                InputField.text = options[index].text;
        }
    }
}
