/*
 * Declares paragraph setters: anchor, justify, row spacing, and text direction as an int.
 */
namespace MeldeLor.UI.TextEditor.Interface
{
	public interface IParagraph
	{
		void SetTextAnchor(UnityEngine.TextAnchor anchor);
		void SetJustify();
		void SetRowspacing(float value);
		void SetTextDirction(int direction);
	}
}
