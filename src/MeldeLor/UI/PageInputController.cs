/*
 * Toggles a page counter between a read-only label and an editable field. The button's label shows
 * "current/total" from Pagination. Clicking the button hides it and shows the input field,
 * prefilled with the page and focused. When editing ends, the typed number becomes the zero-based
 * Pagination.Cur and the button returns. OnEnable fetches the child references, so a Button with a
 * Text, an InputField and that field's child named "Text" must already exist.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// OnEnable also runs in the editor, so the lookups and listeners apply outside play mode too.
    /// </summary>
    [ExecuteInEditMode]
    internal class PageInputController : MonoBehaviour
    {
        public TextPagination Pagination;

        private Button _button;
        private Text _text;
        private InputField _inputField;
        private Text _inputText;

        private void OnEnable()
        {
            _button = GetComponentInChildren<Button>(true);
            _text = _button.GetComponentInChildren<Text>(true);
            // The includeInactive flag matters because the input field starts inactive, and a
            // plain lookup would miss it.
            _inputField = GetComponentInChildren<InputField>(true);

            _inputText = _inputField.transform.Find("Text").GetComponent<Text>();
            // Listeners are added on every enable and removed on disable, so a disable and
            // re-enable keeps one copy.
            _button.onClick.AddListener(OnBtnClick);
            _inputField.onEndEdit.AddListener(OnPageNoChanged);
        }

        private void OnDisable()
        {
            _button.onClick.RemoveListener(OnBtnClick);
            _inputField.onEndEdit.RemoveListener(OnPageNoChanged);
        }

        private void OnBtnClick()
        {
            ShowPageNo(false);
        }

        private void OnPageNoChanged(string arg)
        {
            int page;
            // A failed parse leaves page at 0, so Cur becomes -1. A typed 3 gives Cur 2.
            int.TryParse(arg, out page);
            Pagination.Cur = page - 1;
            ShowPageNo(true);
        }

        private void ShowPageNo(bool visible)
        {
            _button.gameObject.SetActive(visible);
            _inputField.gameObject.SetActive(!visible);
            if (!visible)
            {
                // The clamp keeps the shown page from exceeding the total. For example, Cur 5 with
                // Amount 3 shows 3.
                var page = Mathf.Min(Pagination.Cur + 1, Pagination.Amount);
                _inputField.text = page.ToString();
                _inputField.ActivateInputField();
            }
        }

        public void UpdateText()
        {
            var page = Pagination.Cur + 1;
            page = Mathf.Min(page, Pagination.Amount);
            _text.text = string.Format("{0}/{1}", page, Pagination.Amount);
        }

        public void SetFont(Font font)
        {
            _text.font = font;
            _inputText.font = font;
        }

        public void SetFontStyle(FontStyle fontStyle)
        {
            _text.fontStyle = fontStyle;
            _inputText.fontStyle = fontStyle;
        }

        public void SetFontSize(int fontSize)
        {
            _text.fontSize = fontSize;
            _inputText.fontSize = fontSize;
        }

        public void SetFontColor(Color fontColor)
        {
            _text.color = fontColor;
            _inputText.color = fontColor;
        }
    }
}
