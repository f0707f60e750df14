using System;
using RichText.Core;
using RichText.Core.Tags;
using RichText.Core.Tags.BgColorTag;
using RichText.Core.Tags.BoldTag;
using RichText.Core.Tags.FontColorTag;
using RichText.Core.Tags.FontNameTag;
using RichText.Core.Tags.FontSizeTag;
using RichText.Core.Tags.HyperlinkTag;
using RichText.Core.Tags.ItalicTag;
using RichText.Core.Tags.OutlineTag;
using RichText.Core.Tags.PinyinTag;
using RichText.Core.Tags.PlaceHolderTag;
using RichText.Core.Tags.StrikeTag;
using RichText.Core.Tags.SubTag;
using RichText.Core.Tags.SupTag;
using RichText.Core.Tags.UnderlineTag;
using RichText.InputField.Validation;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RichText.InputField
{
    /// <summary>
    /// A rich-text input field. Its range methods style the chars of its text component through
    /// the matching marker of that text's tag marker; the ranges are inclusive. While selected it
    /// takes the typed chars and the arrow keys each frame; the caret and the selection anchor are
    /// char indices of the text without its tags.
    /// </summary>
    [RequireComponent(typeof(ContentSizeFitter))]
    public class RichInputField : Selectable, IRichInputField, IBehaviour
    {
        public enum ScrollbarVisibility
        {
            Permanent,
            AutoHide
        }

        [SerializeField] private Core.RichText _textComponent;
        [SerializeField] private Graphic _placeholder;
        [SerializeField] private Scrollbar _verticalScrollbar;
        [SerializeField] private ScrollbarVisibility _verticalScrollbarVisibility;
        [SerializeField] private UnityEvent<string> _onValueChanged = new UnityEvent<string>();

        private IValidator _validator = new NoneValidator();
        private int _caretPosition;
        private int _selectionAnchorPosition;
        private bool _selected;

        public Core.RichText TextComponent
        {
            get { return _textComponent; }
            set { _textComponent = value; }
        }

        public Graphic Placeholder
        {
            get { return _placeholder; }
            set { _placeholder = value; }
        }

        public Scrollbar verticalScrollbar
        {
            get { return _verticalScrollbar; }
            set { _verticalScrollbar = value; }
        }

        public ScrollbarVisibility verticalScrollbarVisibility
        {
            get { return _verticalScrollbarVisibility; }
            set { _verticalScrollbarVisibility = value; }
        }

        public string text
        {
            get { return _textComponent.Text; }
            set { _textComponent.Text = value; }
        }

        /// <summary>
        /// Setting the caret clears the selection: the anchor moves with it.
        /// </summary>
        public int caretPosition
        {
            get { return _caretPosition; }
            set { _caretPosition = _selectionAnchorPosition = Mathf.Clamp(value, 0, Length); }
        }

        /// <summary>
        /// The other end of the selection; the chars between it and the caret are selected.
        /// </summary>
        public int selectionAnchorPosition
        {
            get { return _selectionAnchorPosition; }
            set { _selectionAnchorPosition = Mathf.Clamp(value, 0, Length); }
        }

        public IValidator Validator
        {
            get { return _validator; }
            set { _validator = value; }
        }

        public UnityEvent<string> onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        public int Length => _textComponent.TagMarker.Length;

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            _selected = true;
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
            _selected = false;
        }

        /// <summary>
        /// Selects the field, whatever its navigation, and puts the caret at the char under the
        /// pointer, as laid out at the text's last rebuild.
        /// </summary>
        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            Select();
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_textComponent.rectTransform, eventData.position,
                eventData.pressEventCamera, out localPoint);
            caretPosition = _textComponent.CachedTextPopulator.GetCharacterIndexFromPosition(localPoint);
        }

        private void Update()
        {
            if (_selected)
            {
                MoveCaret();
                foreach (var ch in Input.inputString)
                    Append(ch);
            }

            if (_placeholder != null)
                _placeholder.enabled = string.IsNullOrEmpty(text);
            if (_verticalScrollbar != null)
                UpdateScrollbar();
        }

        /// <summary>
        /// Up and down keep the column on the line above or below, as laid out at the last rebuild.
        /// </summary>
        private void MoveCaret()
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
                caretPosition = _caretPosition - 1;
            if (Input.GetKeyDown(KeyCode.RightArrow))
                caretPosition = _caretPosition + 1;
            if (Input.GetKeyDown(KeyCode.UpArrow))
                caretPosition = _textComponent.CachedTextPopulator.LineUpCharacterPosition(_caretPosition, false);
            if (Input.GetKeyDown(KeyCode.DownArrow))
                caretPosition = _textComponent.CachedTextPopulator.LineDownCharacterPosition(text, _caretPosition, false);
        }

        /// <summary>
        /// A backspace deletes the selection or the char before the caret; any other char goes
        /// through the validator, which may refuse it ('\0') or move the caret, and then replaces
        /// the selection.
        /// </summary>
        private void Append(char ch)
        {
            if (ch == '\b')
            {
                if (_caretPosition == _selectionAnchorPosition)
                    selectionAnchorPosition = _caretPosition - 1;
                Replace(string.Empty);
                return;
            }

            _validator.CaretPosition = _caretPosition;
            _validator.CaretSelectPosition = _selectionAnchorPosition;
            ch = _validator.Validate(text, _caretPosition, ch);
            if (ch == '\0')
                return;
            _caretPosition = _validator.CaretPosition;
            _selectionAnchorPosition = _validator.CaretSelectPosition;
            Replace(ch.ToString());
        }

        /// <summary>
        /// Edits through the tag marker, so inserted chars take the style of the char before them.
        /// </summary>
        private void Replace(string value)
        {
            var tagMarker = _textComponent.TagMarker;
            var length = tagMarker.Length;
            var start = Mathf.Clamp(Mathf.Min(_caretPosition, _selectionAnchorPosition), 0, length);
            var count = Mathf.Clamp(Mathf.Max(_caretPosition, _selectionAnchorPosition), 0, length) - start;
            var oldText = text;
            if (count > 0)
                text = tagMarker.Remove(start, count);
            if (value.Length > 0)
                text = tagMarker.Insert(start, value);
            caretPosition = start + value.Length;
            if (text != oldText)
                _onValueChanged.Invoke(text);
        }

        /// <summary>
        /// The bar's size is the share of the laid-out text that the box shows; its value scrolls
        /// the text up by that much of the hidden height.
        /// </summary>
        private void UpdateScrollbar()
        {
            var boxHeight = _textComponent.rectTransform.rect.height;
            var textHeight = _textComponent.CachedTextPopulator.RectExtents.height / _textComponent.PixelsPerUnit;
            var fits = textHeight <= boxHeight;
            _verticalScrollbar.size = fits ? 1f : boxHeight / textHeight;
            _verticalScrollbar.gameObject.SetActive(_verticalScrollbarVisibility == ScrollbarVisibility.Permanent || !fits);
            _textComponent.ContentOffset = new Vector2(0f, fits ? 0f : _verticalScrollbar.value * (textHeight - boxHeight));
        }

        public TextAnchor Alignment
        {
            get { return _textComponent.Alignment; }
            set { _textComponent.Alignment = value; }
        }

        public float LineSpacing
        {
            get { return _textComponent.LineSpacing; }
            set { _textComponent.LineSpacing = value; }
        }

        public T GetMarker<T>() where T : IMarker, new()
        {
            return _textComponent.TagMarker.GetMarker<T>();
        }

        public Color GetBgColor(int startCharIdx, int endCharIdx) => GetMarker<BgColorMarker>().GetColor(startCharIdx, endCharIdx);

        public void SetBgColor(int startCharIdx, int endCharIdx, Color col) => GetMarker<BgColorMarker>().SetColor(startCharIdx, endCharIdx, col);

        public void UnBgColor(int startCharIdx, int endCharIdx) => GetMarker<BgColorMarker>().UnColor(startCharIdx, endCharIdx);

        public bool GetBold(int startCharIdx, int endCharIdx) => GetMarker<BoldMarker>().GetBold(startCharIdx, endCharIdx);

        public void SetBold(int startCharIdx, int endCharIdx) => GetMarker<BoldMarker>().SetBold(startCharIdx, endCharIdx);

        public void UnBold(int startCharIdx, int endCharIdx) => GetMarker<BoldMarker>().UnBold(startCharIdx, endCharIdx);

        public Color GetColor(int startCharIdx, int endCharIdx) => GetMarker<FontColorMarker>().GetColor(startCharIdx, endCharIdx);

        public void SetColor(int startCharIdx, int endCharIdx, Color col) => GetMarker<FontColorMarker>().SetColor(startCharIdx, endCharIdx, col);

        public void UnColor(int startCharIdx, int endCharIdx) => GetMarker<FontColorMarker>().UnColor(startCharIdx, endCharIdx);

        public string GetFont(int startCharIdx, int endCharIdx) => GetMarker<FontMarker>().GetFont(startCharIdx, endCharIdx);

        public void SetFont(int startCharIdx, int endCharIdx, String font) => GetMarker<FontMarker>().SetFont(startCharIdx, endCharIdx, font);

        public void UnFont(int startCharIdx, int endCharIdx) => GetMarker<FontMarker>().UnFont(startCharIdx, endCharIdx);

        public int GetSize(int startCharIdx, int endCharIdx) => GetMarker<FontSizeMarker>().GetSize(startCharIdx, endCharIdx);

        public void SetSize(int startCharIdx, int endCharIdx, int size) => GetMarker<FontSizeMarker>().SetSize(startCharIdx, endCharIdx, size);

        public void UnSize(int startCharIdx, int endCharIdx) => GetMarker<FontSizeMarker>().UnSize(startCharIdx, endCharIdx);

        public string GetHyperlink(int startCharIdx, int endCharIdx) => GetMarker<HyperlinkMarker>().GetUrl(startCharIdx, endCharIdx);

        public void SetHyperlink(int startCharIdx, int endCharIdx, String url) => GetMarker<HyperlinkMarker>().SetHyperlink(startCharIdx, endCharIdx, url);

        public void UnHyperlink(int startCharIdx, int endCharIdx) => GetMarker<HyperlinkMarker>().UnHyperlink(startCharIdx, endCharIdx);

        public bool GetItalic(int startCharIdx, int endCharIdx) => GetMarker<ItalicMarker>().GetItalic(startCharIdx, endCharIdx);

        public void SetItalic(int startCharIdx, int endCharIdx) => GetMarker<ItalicMarker>().SetItalic(startCharIdx, endCharIdx);

        public void UnItalic(int startCharIdx, int endCharIdx) => GetMarker<ItalicMarker>().UnItalic(startCharIdx, endCharIdx);

        public bool GetPinyin(int startCharIdx, int endCharIdx) => GetMarker<PinyinMarker>().GetPinyin(startCharIdx, endCharIdx);

        public void SetPinyin(int startCharIdx, int endCharIdx) => GetMarker<PinyinMarker>().SetPinyin(startCharIdx, endCharIdx);

        public void UnPinyin(int startCharIdx, int endCharIdx) => GetMarker<PinyinMarker>().UnPinyin(startCharIdx, endCharIdx);

        public bool GetStrike(int startCharIdx, int endCharIdx) => GetMarker<StrikeMarker>().GetStrike(startCharIdx, endCharIdx);

        public void SetStrike(int startCharIdx, int endCharIdx) => GetMarker<StrikeMarker>().SetStrike(startCharIdx, endCharIdx);

        public void UnStrike(int startCharIdx, int endCharIdx) => GetMarker<StrikeMarker>().UnStrike(startCharIdx, endCharIdx);

        public bool GetSub(int startCharIdx, int endCharIdx) => GetMarker<SubMarker>().GetSub(startCharIdx, endCharIdx);

        public void SetSub(int startCharIdx, int endCharIdx) => GetMarker<SubMarker>().SetSub(startCharIdx, endCharIdx);

        public void UnSub(int startCharIdx, int endCharIdx) => GetMarker<SubMarker>().UnSub(startCharIdx, endCharIdx);

        public bool GetSup(int startCharIdx, int endCharIdx) => GetMarker<SupMarker>().GetSup(startCharIdx, endCharIdx);

        public void SetSup(int startCharIdx, int endCharIdx) => GetMarker<SupMarker>().SetSup(startCharIdx, endCharIdx);

        public void UnSup(int startCharIdx, int endCharIdx) => GetMarker<SupMarker>().UnSup(startCharIdx, endCharIdx);

        public bool GetUnderline(int startCharIdx, int endCharIdx) => GetMarker<UnderlineMarker>().GetUnderline(startCharIdx, endCharIdx);

        public void SetUnderline(int startCharIdx, int endCharIdx) => GetMarker<UnderlineMarker>().SetUnderline(startCharIdx, endCharIdx);

        public void UnUnderline(int startCharIdx, int endCharIdx) => GetMarker<UnderlineMarker>().UnUnderline(startCharIdx, endCharIdx);

        public Outline GetOutline(int startCharIdx, int endCharIdx) => GetMarker<OutlineMarker>().Get(startCharIdx, endCharIdx);

        public void SetOutline(int startCharIdx, int endCharIdx, Outline outline) => GetMarker<OutlineMarker>().SetOutline(startCharIdx, endCharIdx, outline);

        public void UnOutline(int startCharIdx, int endCharIdx) => GetMarker<OutlineMarker>().UnOutline(startCharIdx, endCharIdx);

        public void AddVirtualChar(int index, String charData) => GetMarker<PlaceholderMarker>().AddPlaceholder(index, charData);
    }
}
