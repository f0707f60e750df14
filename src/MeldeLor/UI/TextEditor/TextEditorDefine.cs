/*
 * Fixed font sizes and spacing steps. DefaultFontSizeIndex 3 selects 14, and CharSpacings is the
 * same list object as Rowspacing.
 */
namespace MeldeLor.UI.TextEditor {
	using System.Collections.Generic;
	internal class TextEditorDefine {
		public static int DefaultFontSizeIndex = 3;
		public static int[] FontSizes = new[] {
			8,10, 12,14,16,18,20,22,26,30,36,48,64,72
		};

		public static List<float> Rowspacing = new List<float>(new[] {
			1f, 4f, 8f, 12f, 16f, 20f, 32f
		});
		public static List<float> CharSpacings = Rowspacing;
	}
}
