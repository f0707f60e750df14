namespace MeldeLor.UI.TextEditor {
	using Skin.Core;

	/// <summary>
	/// Loader that TextEditorLocalSkinSuite sets for its pass; the text editor's sprites sit with
	/// the other local skins, under their identifier "Texteditor_@1x".
	/// </summary>
	public class TextEditorLocalSkinAssetLoader : LocalSkinAssetLoader {
	}
}
