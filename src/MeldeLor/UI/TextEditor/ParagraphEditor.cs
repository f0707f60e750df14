namespace MeldeLor.UI.TextEditor {
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// Wires the toolbar's paragraph controls under MainPanel (text direction, horizontal and
	/// vertical alignment, justify, row spacing) to the IParagraph being edited and shows an
	/// IParagraphInfo on them.
	/// </summary>
	public class ParagraphEditor : ToolbarEditor {
		private Interface.IParagraph _paragraph;
		private Button[] _horizontalAlign;
		private Button[] _verticalAlign;
		private Button _justify;
		private Button[] _textDirections;
		private Dropdown _rowspacing;
		private int _horizontal;
		private int _vertical;

		public Interface.IParagraph Paragraph {
			set { _paragraph = value; }
		}

		public ParagraphEditor(RectTransform mainPanel) : base(mainPanel) {
		}

		public void Initialization() {
			_horizontalAlign = new[] {
				FindButton(TextEditorCreator.LeftAlign), FindButton(TextEditorCreator.CenterAlign), FindButton(TextEditorCreator.RightAlign)
			};
			_verticalAlign = new[] {
				FindButton(TextEditorCreator.UpperAlign), FindButton(TextEditorCreator.MiddleAlign), FindButton(TextEditorCreator.LowerAlign)
			};
			for (var i = 0; i < 3; i++) {
				var index = i;
				Listen(_horizontalAlign[i].onClick, () => SetTextAnchor(index, _vertical));
				Listen(_verticalAlign[i].onClick, () => SetTextAnchor(_horizontal, index));
			}
			_justify = FindButton(TextEditorCreator.JustifyAlign);
			Listen(_justify.onClick, () => {
				Send(_paragraph, p => p.SetJustify());
				ShowAlignment(true);
			});

			// The TextDirection button opens its List; the entries' order gives the direction.
			var textDirection = _mainPanel.Find(TextEditorCreator.TextDirection);
			var list = textDirection.Find("List").gameObject;
			Listen(textDirection.GetComponent<Button>().onClick, () => list.SetActive(!list.activeSelf));
			_textDirections = new[] { FindButton(TextEditorCreator.TextDirection + "/List/Horizontal"), FindButton(TextEditorCreator.TextDirection + "/List/Vertical") };
			for (var i = 0; i < _textDirections.Length; i++) {
				var direction = i;
				Listen(_textDirections[i].onClick, () => {
					ShowTextDirection(_textDirections[direction].name);
					Send(_paragraph, p => p.SetTextDirction(direction));
					list.SetActive(false);
				});
			}

			_rowspacing = Spacing(TextEditorCreator.RowspacingDropdown, TextEditorDefine.Rowspacing,
				v => Send(_paragraph, p => p.SetRowspacing(v)));
		}

		/// <summary>
		/// TextAnchor runs Upper, Middle, Lower rows of Left, Center, Right.
		/// </summary>
		private void SetTextAnchor(int horizontal, int vertical) {
			_horizontal = horizontal;
			_vertical = vertical;
			Send(_paragraph, p => p.SetTextAnchor((TextAnchor)(_vertical * 3 + _horizontal)));
			ShowAlignment(false);
		}

		/// <summary>
		/// Justify stands in for the horizontal alignment.
		/// </summary>
		private void ShowAlignment(bool isJustify) {
			for (var i = 0; i < 3; i++) {
				SetCheck(_horizontalAlign[i], !isJustify && i == _horizontal);
				SetCheck(_verticalAlign[i], i == _vertical);
			}
			SetCheck(_justify, isJustify);
		}

		/// <summary>
		/// The direction is shown on the List entry of that name.
		/// </summary>
		private void ShowTextDirection(string textDirection) {
			foreach (var entry in _textDirections) SetCheck(entry, entry.name == textDirection);
		}

		public void UpdateUi(Interface.IParagraphInfo paragraphInfo) {
			_updatingUi = true;
			_horizontal = (int)paragraphInfo.Alignment % 3;
			_vertical = (int)paragraphInfo.Alignment / 3;
			ShowAlignment(paragraphInfo.IsJustify);
			ShowTextDirection(paragraphInfo.TextDirection);
			ShowSpacing(_rowspacing, TextEditorDefine.Rowspacing, paragraphInfo.LineSpacing);
			_updatingUi = false;
		}
	}
}
