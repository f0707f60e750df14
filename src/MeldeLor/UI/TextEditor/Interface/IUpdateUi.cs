/*
 * Declares refreshing the UI from rich text and paragraph info.
 */
namespace MeldeLor.UI.TextEditor.Interface
{
	public interface IUpdateUi
	{
		void UpdateRichTextUi(IRichTextInfo richTextInfo);

		void UpdateParagraphUi(IParagraphInfo paragraphInfo);
	}
}
