/*
 * Holds skin name strings as public, writable instance fields of a TextEditorSkinDefine subclass,
 * so each instance can override any of them. Most toolbar controls have a group of three fields:
 * Normal, Highlight and Disable. Each Highlight value carries the suffix "_Highlighted_Pressed",
 * so one name covers both states. All values follow the pattern "TextEditor_<control>_<state>".
 * Some control parts in the value differ from the field names: TextColorSetter fields use
 * "TextColor", TextBgColorSetter fields use "TextBgColor", and TextDirection fields use
 * "TextDirction". Search by the value string, not the field name.
 */
namespace MeldeLor.UI.TextEditor {

	public class TextEditorEnglishSkinDefine : TextEditorSkinDefine {

		/// <summary>
		/// Same value as HyperlinkPanel, so both resolve to one name unless an instance changes one
		/// of them.
		/// </summary>
		public string Panel = "TextEditor_Panel";

		/// <summary>
		/// Panel items keep separate highlight and press names, unlike the control groups below.
		/// </summary>
		public string ItemHighlight = "TextEditor_Panel_Highlighted";

		public string ItemPress = "TextEditor_Panel_Pressed";
		public string SpiltLine = "TextEditor_Panel_Spilt_Line";

		public string CloseNormal = "TextEditor_Close_Normal";

		public string CloseHighlight = "TextEditor_Close_Highlighted";

		public string CloseDisable = "TextEditor_Close_Disabled";

		/// <summary>
		/// Dropdowns have Normal and Highlight only, with no Disable entry.
		/// </summary>
		public string DropdownNormal = "TextEditor_FontSize_Panel_Normal";

		public string DropdownHighlight = "TextEditor_FontSize_Panel_Highlighted_Pressed";

		/// <summary>
		/// The select area has only normal state names, in two variants.
		/// </summary>
		public string SelectAreaNormal = "TextEditor_Dropdown_SelectAreaNormal";

		public string SelectAreaNormal_SMAL = "TextEditor_Dropdown_SelectAreaNormal_SMAL";

		/// <summary>
		/// The FontArrow names and the PickerArrow names below are separate three-state sets for
		/// two kinds of arrow.
		/// </summary>
		public string FontArrowNormal = "TextEditor_FontSize_Arrow_Normal";

		public string FontArrowHighlight = "TextEditor_FontSize_Arrow_Highlighted_Pressed";

		public string FontArrowDisable = "TextEditor_FontSize_Arrow_Disabled";

		public string PickerArrowNormal = "TextEditor_Picker_Arrow_Normal";

		public string PickerArrowHighlight = "TextEditor_Picker_Arrow_Highlighted_Pressed";

		public string PickerArrowDisable = "TextEditor_Picker_Arrow_Disabled";

		public string BoldNormal = "TextEditor_Bold_Normal";

		public string BoldHighlight = "TextEditor_Bold_Highlighted_Pressed";

		public string BoldDisable = "TextEditor_Bold_Disabled";

		public string ItalicNormal = "TextEditor_Italic_Normal";

		public string ItalicHighlight = "TextEditor_Italic_Highlighted_Pressed";

		public string ItalicDisable = "TextEditor_Italic_Disabled";

		public string UnderlineNormal = "TextEditor_Underline_Normal";

		public string UnderlineHighlight = "TextEditor_Underline_Highlighted_Pressed";

		public string UnderlineDisable = "TextEditor_Underline_Disabled";

		public string StrikeNormal = "TextEditor_Strike_Normal";

		public string StrikeHighlight = "TextEditor_Strike_Highlighted_Pressed";

		public string StrikeDisable = "TextEditor_Strike_Disabled";

		public string TextColorSetterNormal = "TextEditor_TextColor_Normal";

		public string TextColorSetterHighlight = "TextEditor_TextColor_Highlighted_Pressed";

		public string TextColorSetterDisable = "TextEditor_TextColor_Disabled";

		public string TextBgColorSetterNormal = "TextEditor_TextBgColor_Normal";

		public string TextBgColorSetterHighlight = "TextEditor_TextBgColor_Highlighted_Pressed";

		public string TextBgColorSetterDisable = "TextEditor_TextBgColor_Disabled";

		public string TextDirectionNormal = "TextEditor_TextDirction_Normal";

		public string TextDirectionHighlight = "TextEditor_TextDirction_Highlighted_Pressed";

		public string TextDirectionDisable = "TextEditor_TextDirction_Disabled";

		/// <summary>
		/// The horizontal and vertical list entries have Normal and Highlight but no Disable name.
		/// </summary>
		public string TextDirHorizontalNormal = "TextEditor_TextDir_Horizontal_Normal";

		public string TextDirHorizontalHighlight = "TextEditor_TextDir_Horizontal_Highlighted_Pressed";

		public string TextDirVerticalNormal = "TextEditor_TextDir_Vertical_Normal";

		public string TextDirVerticalHighlight = "TextEditor_TextDir_Vertical_Highlighted_Pressed";

		public string LeftAlignNormal = "TextEditor_LeftAlign_Normal";

		public string LeftAlignHighlight = "TextEditor_LeftAlign_Highlighted_Pressed";

		public string LeftAlignDisable = "TextEditor_LeftAlign_Disabled";

		public string CenterAlignNormal = "TextEditor_CenterAlign_Normal";

		public string CenterAlignHighlight = "TextEditor_CenterAlign_Highlighted_Pressed";

		public string CenterAlignDisable = "TextEditor_CenterAlign_Disabled";

		public string RightAlignNormal = "TextEditor_RightAlign_Normal";

		public string RightAlignHighlight = "TextEditor_RightAlign_Highlighted_Pressed";

		public string RightAlignDisable = "TextEditor_RightAlign_Disabled";

		public string JustifyAlignNormal = "TextEditor_JustifyAlign_Normal";

		public string JustifyAlignHighlight = "TextEditor_JustifyAlign_Highlighted_Pressed";

		public string JustifyAlignDisable = "TextEditor_JustifyAlign_Disabled";

		public string UpperAlignNormal = "TextEditor_UpperAlign_Normal";

		public string UpperAlignHighlight = "TextEditor_UpperAlign_Highlighted_Pressed";

		public string UpperAlignDisable = "TextEditor_UpperAlign_Disabled";

		public string MiddleAlignNormal = "TextEditor_MiddleAlign_Normal";

		public string MiddleAlignHighlight = "TextEditor_MiddleAlign_Highlighted_Pressed";

		public string MiddleAlignDisable = "TextEditor_MiddleAlign_Disabled";

		public string LowerAlignNormal = "TextEditor_LowerAlign_Normal";

		public string LowerAlignHighlight = "TextEditor_LowerAlign_Highlighted_Pressed";

		public string LowerAlignDisable = "TextEditor_LowerAlign_Disabled";

		public string SupMarkNormal = "TextEditor_SupMark_Normal";

		public string SupMarkHighlight = "TextEditor_SupMark_Highlighted_Pressed";

		public string SupMarkDisable = "TextEditor_SupMark_Disabled";

		public string SubMarkNormal = "TextEditor_SubMark_Normal";

		public string SubMarkHighlight = "TextEditor_SubMark_Highlighted_Pressed";

		public string SubMarkDisable = "TextEditor_SubMark_Disabled";

		public string HyperlinkNormal = "TextEditor_Hyperlink_Normal";

		public string HyperlinkHighlight = "TextEditor_Hyperlink_Highlighted_Pressed";

		public string HyperlinkDisable = "TextEditor_Hyperlink_Disabled";

		/// <summary>
		/// The remove control inside the hyperlink panel has its own three-state set, apart from
		/// the Hyperlink group above.
		/// </summary>
		public string HyperlinkRemoveNormal = "TextEditor_Hyperlink_Remove_Normal";

		public string HyperlinkRemoveHighlight = "TextEditor_Hyperlink_Remove_Highlighted_Pressed";

		public string HyperlinkRemoveDisable = "TextEditor_Hyperlink_Remove_Disabled";

		public string HyperlinkPanel = "TextEditor_Panel";

	}
}
