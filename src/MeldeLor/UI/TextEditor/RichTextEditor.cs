namespace MeldeLor.UI.TextEditor {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// Wires the toolbar's character controls under MainPanel to the IRichText being edited and
	/// shows an IRichTextInfo on them; it also keeps the Font drop-down's list of fonts.
	/// </summary>
	public class RichTextEditor : ToolbarEditor, Interface.IFontMgr {
		private Interface.IRichText _richText;
		private Dropdown _font;
		private IDropdownNumber _fontSize;
		private Button _bold;
		private Button _italic;
		private Button _underline;
		private Button _strike;
		private Button _supMark;
		private Button _subMark;
		private Button _hyperlink;
		private Image _textColor;
		private Image _textBgColor;
		private Dropdown _charspacing;
		private GameObject _hyperlinkPanel;

		public Interface.IRichText RichText {
			set { _richText = value; }
		}

		public RichTextEditor(RectTransform mainPanel) : base(mainPanel) {
		}

		public void Initialization() {
			_font = _mainPanel.Find(TextEditorCreator.FontDropdown).GetComponent<Dropdown>();
			Listen(_font.onValueChanged, i => {
				if (i >= 0) Send(_richText, r => r.SetFont(_font.options[i].text));
			});
			_fontSize = _mainPanel.Find("Top/FontSize/DropdownInputNumberField").GetComponent<IDropdownNumber>();
			_fontSize.Options = Array.ConvertAll(TextEditorDefine.FontSizes, s => (float)s);
			_fontSize.Value = TextEditorDefine.FontSizes[TextEditorDefine.DefaultFontSizeIndex];
			Listen(_fontSize.OnValueChanged, v => Send(_richText, r => r.SetFontSize((int)v)));

			_bold = Switch(TextEditorCreator.Bold, on => Send(_richText, r => r.SetBold(on)));
			_italic = Switch(TextEditorCreator.Italic, on => Send(_richText, r => r.SetItalic(on)));
			_underline = Switch(TextEditorCreator.Underline, on => Send(_richText, r => r.SetUnderline(on)));
			_strike = Switch(TextEditorCreator.Strike, on => Send(_richText, r => r.SetStrike(on)));
			_supMark = Switch(TextEditorCreator.SupMark, on => Send(_richText, r => r.SetSupMark(on)));
			_subMark = Switch(TextEditorCreator.SubMark, on => Send(_richText, r => r.SetSubMark(on)));

			_textColor = ColorSetter(TextEditorCreator.TextColorSetter, TextEditorCreator.TextColorPicker,
				c => Send(_richText, r => r.SetFontColor(c)));
			// A clear background colour removes the background.
			_textBgColor = ColorSetter(TextEditorCreator.TextBackgroundColorSetter, TextEditorCreator.TextBackgroundColorPicker,
				c => Send(_richText, r => {
					if (c.a > 0) r.SetBackgroundColor(c);
					else r.UnBackgroundColor();
				}));

			_charspacing = Spacing(TextEditorCreator.CharspacingDropdown, TextEditorDefine.CharSpacings,
				v => Send(_richText, r => r.SetCharSpacing(v)));

			// The Hyperlink button opens the panel with the current link; ending the edit there sets
			// the typed link, and RemoveButton removes it.
			_hyperlinkPanel = _mainPanel.Find(TextEditorCreator.HyperlinkPanel).gameObject;
			var url = _hyperlinkPanel.transform.Find("InputField").GetComponent<InputField>();
			_hyperlink = FindButton(TextEditorCreator.Hyperlink);
			Listen(_hyperlink.onClick, () => {
				var open = !_hyperlinkPanel.activeSelf;
				if (open && _richText != null) url.text = _richText.GetHyperlink();
				_hyperlinkPanel.SetActive(open);
			});
			Listen(url.onEndEdit, link => {
				Send(_richText, r => r.SetHyperlink(link));
				SetCheck(_hyperlink, !string.IsNullOrEmpty(link));
				_hyperlinkPanel.SetActive(false);
			});
			Listen(FindButton(TextEditorCreator.HyperlinkPanelRemove).onClick, () => {
				Send(_richText, r => r.UnHyperlink());
				SetCheck(_hyperlink, false);
				_hyperlinkPanel.SetActive(false);
			});
		}

		/// <summary>
		/// The hyperlink panel starts closed.
		/// </summary>
		public void Start() {
			_hyperlinkPanel.SetActive(false);
		}

		/// <summary>
		/// The setter applies the colour its "Color" image shows; the picker, a ColorSucker, puts
		/// the colour it samples there.
		/// </summary>
		private Image ColorSetter(string setterPath, string pickerPath, Action<Color> apply) {
			var setter = FindButton(setterPath);
			var color = setter.transform.Find("Color").GetComponent<Image>();
			Listen(setter.onClick, () => apply(color.color));
			Listen(_mainPanel.Find(pickerPath).GetComponent<ColorSucker>().OnColorValueChanged, c => color.color = c);
			return color;
		}

		public void UpdateUi(Interface.IRichTextInfo richTextInfo) {
			_updatingUi = true;
			_font.value = _font.options.FindIndex(o => o.text == richTextInfo.Font);
			_fontSize.Value = richTextInfo.FontSize;
			SetCheck(_bold, richTextInfo.IsBold);
			SetCheck(_italic, richTextInfo.IsItalic);
			SetCheck(_underline, richTextInfo.IsUnderline);
			SetCheck(_strike, richTextInfo.IsStrike);
			SetCheck(_supMark, richTextInfo.IsSupMark);
			SetCheck(_subMark, richTextInfo.IsSubMark);
			SetCheck(_hyperlink, richTextInfo.IsHyperlink);
			_textColor.color = richTextInfo.TextColor;
			_textBgColor.color = richTextInfo.TextBackgroundColor;
			ShowSpacing(_charspacing, TextEditorDefine.CharSpacings, richTextInfo.CharSpacing);
			_updatingUi = false;
		}

		/// <summary>
		/// A font already listed is not added twice.
		/// </summary>
		public void AddFont(string fontName) {
			if (_font.options.Exists(o => o.text == fontName)) return;
			_font.AddOptions(new List<string> { fontName });
		}

		/// <summary>
		/// The font shown stays shown; removing it leaves none.
		/// </summary>
		public void RemoveFont(string fontName) {
			var index = _font.options.FindIndex(o => o.text == fontName);
			if (index < 0) return;
			var shown = _font.value == index ? -1 : _font.value - (index < _font.value ? 1 : 0);
			_font.options.RemoveAt(index);
			_updatingUi = true;
			_font.value = shown;
			_updatingUi = false;
			_font.RefreshShownValue();
		}
	}
}
