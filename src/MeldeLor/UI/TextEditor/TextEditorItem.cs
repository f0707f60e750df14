/*
 * Wraps one toolbar element. The constructor records the element's active state, its LayoutElement
 * preferred size and the font size of its first direct child Text. Enable, Size and Scale then
 * write back to those components, and Scale always works from the recorded originals, so repeated
 * scaling does not compound.
 */
namespace MeldeLor.UI.TextEditor {
	using UnityEngine;
	using UnityEngine.UI;

	public class TextEditorItem {

		private bool _enable;
		private Vector2 _size;
		private readonly Vector2 _srcSize;
		private readonly LayoutElement _layoutElement;

		private float _scale;
		private float _cacheFontSize;
		public bool Enable {
			get { return _enable; }
			set {
				// Skips SetActive when the state is unchanged.
				if (_enable == value)
					return;
				_enable = value;
				Target.gameObject.SetActive(_enable);
			}
		}

		public Vector2 Size {
			get { return _size; }
			set {
				_size = value;
				_layoutElement.preferredWidth = _size.x;
				_layoutElement.preferredHeight = _size.y;
			}
		}

		public float Scale {
			get { return _scale; }
			set {
				_scale = value;
				// Example: a value of 2 clamps to 1.5, so a 40×30 source becomes 60×45 and a 14
				// font becomes 21.
				_scale = Mathf.Clamp(_scale, 0.5f, 1.5f);
				Size = _srcSize * _scale;
				var text = TryGetChildText();
				// A cached size of 0 means no child Text was found at construction.
				if (text && _cacheFontSize != 0) text.fontSize = (int)(_cacheFontSize * _scale);
			}
		}

		public Transform Target { get; private set; }

		public TextEditorItem(Transform target) {
			Target = target;
			_enable = target.gameObject.activeSelf;
			_layoutElement = target.GetComponent<LayoutElement>();
			if (_layoutElement) {
				_size = new Vector2(_layoutElement.preferredWidth, _layoutElement.preferredHeight);
				_srcSize = _size;
			}
			var text = TryGetChildText();
			if(text) _cacheFontSize = text.fontSize;
		}

		private Text TryGetChildText() {
			Text tempText = null;
			// Checks direct children only; the first child that has a Text wins, and the cast is
			// needed because Transform enumerates as object.
			foreach (var child in Target) {
				tempText = (child as Transform).GetComponent<Text>();
				if (tempText) {
					break;
				}
			}
			return tempText;
		}
	}
}
