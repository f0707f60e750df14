/*
 * Switches a button between icon-only, text-only, icon-and-text and hidden layouts by activating
 * or deactivating its child Image named "Icon" and child Text named "Text". Awake finds these
 * children by name unless the Text reference was already serialized. It also caches a
 * TextSelectableColor from the same object. The layout changes only when ButtonStyle is assigned
 * in code. The serialized starting value is stored but not applied in Awake.
 */
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class ButtonExtension : MonoBehaviour
    {
        [SerializeField]
        private ButtonStyle _buttonStyle = ButtonStyle.TextOnly;
        /// <summary>
        /// The setter stores the style and applies it to the children straight away, even if the
        /// value is unchanged.
        /// </summary>
        public ButtonStyle ButtonStyle
        {
            set
            {
                _buttonStyle = value;
                UpdateButtonStyle(value);
            }
            get { return _buttonStyle; }
        }

        [SerializeField]
        private Image _icon;

        [SerializeField]
        private Text _text;

        /// <summary>
        /// "Icon" is optional: if no such child exists, _icon stays null. "Text" is required,
        /// because GetComponent is called on the result of Find without a null check.
        /// </summary>
        internal void RegisterComponent()
        {
            _icon = this.transform.Find("Icon")?.GetComponent<Image>();
            _text = this.transform.Find("Text").GetComponent<Text>();
        }

        [SerializeField]
        private TextSelectableColor _textSelectableColor;

        public TextSelectableColor TextSelectableColor
        {
            set { _textSelectableColor = value; }
            get { return _textSelectableColor; }
        }

        void Awake()
        {
            _textSelectableColor = gameObject.GetComponent<TextSelectableColor>();
            // Only the Text reference is tested here, so a serialized Text with no serialized Icon
            // leaves _icon unset.
            if (_text == null)
                RegisterComponent();
        }

        /// <summary>
        /// Each branch sets both children, so the previous style leaves nothing behind. The icon is
        /// skipped when absent, but _text must already be set. Any value outside the four cases
        /// changes nothing.
        /// </summary>
        private void UpdateButtonStyle(ButtonStyle style)
        {
            switch (style)
            {
                case ButtonStyle.None:
                    _icon?.gameObject.SetActive(false);
                    _text.gameObject.SetActive(false);
                    break;
                case ButtonStyle.IconAndText:
                    _icon?.gameObject.SetActive(true);
                    _text.gameObject.SetActive(true);
                    break;
                case ButtonStyle.IconOnly:
                    _icon?.gameObject.SetActive(true);
                    _text.gameObject.SetActive(false);
                    break;
                case ButtonStyle.TextOnly:
                    _icon?.gameObject.SetActive(false);
                    _text.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }
    }
}
