/*
 * Holds paragraph state; text direction is a string here, while IParagraph sets it as an int.
 */
namespace MeldeLor.UI.TextEditor.Interface
{
	public interface IParagraphInfo
	{
		string TextDirection { get; set; }
		bool IsJustify { get; set; }
		UnityEngine.TextAnchor Alignment { get; set; }
		float LineSpacing { get; set; }
	}
}
