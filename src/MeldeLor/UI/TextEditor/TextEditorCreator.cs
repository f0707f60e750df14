/*
 * Builds the text editor GameObject: loads the prefab at PrefabPath from Resources, instantiates
 * and renames it, then adds components under the main panel. Most toolbar controls get
 * ImageTranstion components whose Target is an Arrow, Border or Icon image. The two text direction
 * list entries also get TextSelectableColor for their labels. The font size field is wired with
 * XInputField, DropdownInputField and DropdownNumber. The TextEditor component is added last. The
 * path constants are also the lookup keys TextEditor.Awake uses, so the prefab hierarchy, these
 * strings and TextEditor.ActionEnum names must stay in agreement.
 */
namespace MeldeLor.UI.TextEditor {
	using UnityEngine;
	using UnityEngine.UI;

	public class TextEditorCreator : ControlCreator {
		/// <summary>
		/// A Resources.Load path, relative to a Resources folder and without a file extension.
		/// </summary>
		public const string PrefabPath = "GUIFactory/Controls/TextEditor/TextEditor";

		/// <summary>
		/// nameof yields the bare identifier, so each constant equals its own name; "/" joins form
		/// hierarchy paths that Transform.Find walks.
		/// </summary>
		public const string TextEditor = nameof(TextEditor);
		public const string Background = nameof(Background);
		public const string TitlePanel = nameof(TitlePanel);
		public const string Line = nameof(Line);
		public const string EditorPanel = nameof(EditorPanel);
		public const string Block = nameof(Block);
		public const string Title = TitlePanel + "/" + nameof(Title);
		public const string CloseButton = TitlePanel + "/" + nameof(CloseButton);
		public const string LeftExtendPanel = EditorPanel + "/" + nameof(LeftExtendPanel);
		public const string RightExtendPanel = EditorPanel + "/" + nameof(RightExtendPanel);
		public const string MainPanel = EditorPanel + "/" + nameof(MainPanel);
		/// <summary>
		/// The "Top/..." and "Buttom/..." paths are relative to MainPanel, not to the root; the
		/// constants above are root relative.
		/// </summary>
		public const string FontDropdown = "Top/Font";
		public const string FontSizeDropdown = "Top/FontSize/DropdownInputNumberField/Dropdown";
		public const string FontSizeDropdownTemplate = "Top/FontSize/DropdownInputNumberField/Template";
		public const string Bold = "Top/Group/" + nameof(Bold);
		public const string Italic = "Top/Group/" + nameof(Italic);
		public const string Underline = "Top/Group/" + nameof(Underline);
		public const string Strike = "Top/Group/" + nameof(Strike);
		public const string TextColorSetter = "Top/TextColor/" + nameof(TextColorSetter);
		public const string TextColorPicker = "Top/TextColor/" + nameof(TextColorPicker);
		public const string TextBackgroundColorSetter = "Top/TextBgColor/" + nameof(TextBackgroundColorSetter);
		public const string TextBackgroundColorPicker = "Top/TextBgColor/" + nameof(TextBackgroundColorPicker);
		public const string TextDirection = "Top/" + nameof(TextDirection);
		public const string LeftAlign = "Buttom/HorizontalAlign/" + nameof(LeftAlign);
		public const string CenterAlign = "Buttom/HorizontalAlign/" + nameof(CenterAlign);
		public const string RightAlign = "Buttom/HorizontalAlign/" + nameof(RightAlign);
		public const string JustifyAlign = "Buttom/HorizontalAlign/" + nameof(JustifyAlign);
		public const string UpperAlign = "Buttom/VerticalAlign/" + nameof(UpperAlign);
		public const string MiddleAlign = "Buttom/VerticalAlign/" + nameof(MiddleAlign);
		public const string LowerAlign = "Buttom/VerticalAlign/" + nameof(LowerAlign);
		public const string SupMark = "Buttom/" + nameof(SupMark);
		public const string SubMark = "Buttom/" + nameof(SubMark);
		public const string CharspacingDropdown = "Buttom/Charspacing";
		public const string RowspacingDropdown = "Buttom/Rowspacing";
		public const string Hyperlink = "Buttom/" + nameof(Hyperlink);
		public const string HyperlinkPanel = nameof(HyperlinkPanel);
		public const string HyperlinkPanelRemove = HyperlinkPanel + "/" + "RemoveButton";
		public const string ColorPicker = nameof(ColorPicker);

		#region Item Name

		/// <summary>
		/// Names inside a single item. nameof(Image) resolves to "Image" from the UnityEngine.UI
		/// type.
		/// </summary>
		public const string Check = nameof(Check);
		public const string FrameName = Check + "/" + "Frame";
		public const string ImageName = Check + "/" + nameof(Image);
		public const string Border = nameof(Border);
		public const string Icon = nameof(Icon);
		public const string Arrow = nameof(Arrow);

		#endregion Item Name

		public override GameObject Create() {
			var prefab = Resources.Load<GameObject>(PrefabPath);
			var gameObject = Object.Instantiate(prefab);
			gameObject.name = TextEditor;
			var background = gameObject.transform.Find(Background);
			// Sliced draws the sprite by its borders, so the background can resize without
			// stretching its corners.
			background.GetComponent<Image>().type = Image.Type.Sliced;
			var mainPanel = gameObject.transform.Find(MainPanel);
			var font = mainPanel.Find(FontDropdown);
			var imageTransition = font.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = font.Find(Arrow).GetComponent<Image>();
			// Wires the input field, dropdown and DropdownNumber on the font size control; the
			// Dropdown child then gets its arrow ImageTranstion below.
			SetupFontSize(mainPanel.Find("Top/FontSize/DropdownInputNumberField"));
			var fontSize = mainPanel.Find(FontSizeDropdown);
			imageTransition = fontSize.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = fontSize.Find(Arrow).GetComponent<Image>();
			SetBorder(mainPanel, Bold);
			SetBorder(mainPanel, Italic);
			SetBorder(mainPanel, Underline);
			SetBorder(mainPanel, Strike);
			SetBorder(mainPanel, TextColorSetter);
			var textColorPicker = mainPanel.Find(TextColorPicker);
			imageTransition = textColorPicker.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = textColorPicker.Find(Arrow).GetComponent<Image>();
			SetBorder(mainPanel, TextBackgroundColorSetter);
			var textBackgroundColor = mainPanel.Find(TextBackgroundColorPicker);
			imageTransition = textBackgroundColor.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = textBackgroundColor.Find(Arrow).GetComponent<Image>();
			// A GameObject can carry several ImageTranstion components, so text direction gets one
			// per image: border, icon, arrow border and arrow.
			var textDirection = mainPanel.Find(TextDirection);
			imageTransition = textDirection.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = textDirection.Find(Border).GetComponent<Image>();
			imageTransition = textDirection.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = textDirection.Find(Icon).GetComponent<Image>();
			imageTransition = textDirection.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = textDirection.Find("ArrowBorder").GetComponent<Image>();
			imageTransition = textDirection.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = textDirection.Find("ArrowBorder/Arrow").GetComponent<Image>();

			var horizontal = textDirection.Find("List/Horizontal");
			// Passing true also finds the label when it sits under an inactive object, such as a
			// closed list.
			var horizontalText = horizontal.GetComponentInChildren<Text>(true);
			var textSelectableColor = horizontal.gameObject.AddComponent<TextSelectableColor>();
			textSelectableColor.TargetText = horizontalText;
			imageTransition = horizontal.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = horizontal.Find(Icon).GetComponent<Image>();

			var vertical = textDirection.Find("List/Vertical");
			var verticalText = vertical.GetComponentInChildren<Text>(true);
			textSelectableColor = vertical.gameObject.AddComponent<TextSelectableColor>();
			textSelectableColor.TargetText = verticalText;
			imageTransition = vertical.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = vertical.Find(Icon).GetComponent<Image>();
			SetBorder(mainPanel, LeftAlign);
			SetBorder(mainPanel, CenterAlign);
			SetBorder(mainPanel, RightAlign);
			SetBorder(mainPanel, JustifyAlign);
			SetBorder(mainPanel, UpperAlign);
			SetBorder(mainPanel, MiddleAlign);
			SetBorder(mainPanel, LowerAlign);
			SetBorder(mainPanel, SupMark);
			SetBorder(mainPanel, SubMark);

			// Character spacing and row spacing each get the same three-image pattern as text
			// direction, without an icon.
			var charspacingDropdown = mainPanel.Find(CharspacingDropdown);
			imageTransition = charspacingDropdown.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = charspacingDropdown.Find(Border).GetComponent<Image>();
			imageTransition = charspacingDropdown.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = charspacingDropdown.Find("ArrowBorder").GetComponent<Image>();
			imageTransition = charspacingDropdown.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = charspacingDropdown.Find("ArrowBorder/Arrow").GetComponent<Image>();

			var rowspacingDropdown = mainPanel.Find(RowspacingDropdown);
			imageTransition = rowspacingDropdown.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = rowspacingDropdown.Find(Border).GetComponent<Image>();
			imageTransition = rowspacingDropdown.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = rowspacingDropdown.Find("ArrowBorder").GetComponent<Image>();
			imageTransition = rowspacingDropdown.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = rowspacingDropdown.Find("ArrowBorder/Arrow").GetComponent<Image>();
			SetBorder(mainPanel, Hyperlink);
			// Added last because Unity runs Awake during AddComponent on an active object, and
			// Awake reads the hierarchy set up above.
			gameObject.AddComponent<TextEditor>();
			return gameObject;
		}

		/// <summary>
		/// dropdownNumber is the DropdownInputNumberField node. InputField, Dropdown and Template
		/// are its children, and the item label is looked up inside Template.
		/// </summary>
		private void SetupFontSize(Transform dropdownNumber) {
			var inputField = dropdownNumber.Find("InputField");
			var xInputField = inputField.gameObject.AddComponent<XInputField>();
			xInputField.textComponent = inputField.GetComponentInChildren<Text>();
			xInputField.lineType = XInputField.LineType.MultiLineSubmit;

			var dropdown = dropdownNumber.Find("Dropdown");
			var dropdownInputField = dropdown.gameObject.AddComponent<DropdownInputField>();
			dropdownInputField.template = dropdownNumber.Find("Template").GetComponent<RectTransform>();
			dropdownInputField.captionText = dropdown.Find("Label").GetComponent<Text>();
			dropdownInputField.itemText = dropdownNumber.Find("Template/Viewport/Content/Item/Item Label").GetComponent<Text>();

			// The dropdown starts at value -1 with an empty option list and is bound to the input
			// field.
			dropdownInputField.value = -1;
			dropdownInputField.options.Clear();
			dropdownInputField.InputField = xInputField;

			var dropdownNumberComponent = dropdownNumber.gameObject.AddComponent<DropdownNumber>();
			dropdownNumberComponent.Dropdown = dropdownInputField;
			dropdownNumberComponent.InputField = xInputField;
		}

		/// <summary>
		/// Builds the editor as in Create() and then places it under target through
		/// Utility.SetParentAndAlign.
		/// </summary>
		public override GameObject Create(GameObject target) {
			var gameObject = Create();
			Utility.SetParentAndAlign(gameObject, target);
			return gameObject;
		}

		/// <summary>
		/// Takes the first Button at or below path, then looks for Border under that button's
		/// parent, not under path. A button placed directly on the path object therefore uses a
		/// Border that is its sibling.
		/// </summary>
		private void SetBorder(Transform parent, string path) {
			var selectArea = parent.Find(path).GetComponentInChildren<Button>();
			var imageTransition = selectArea.gameObject.AddComponent<ImageTranstion>();
			imageTransition.Target = selectArea.transform.parent.Find(Border).GetComponent<Image>();
		}
	}
}
