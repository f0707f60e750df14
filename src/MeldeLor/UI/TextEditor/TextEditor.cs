/*
 * A MonoBehaviour that drives the text formatting toolbar that TextEditorCreator builds. Awake
 * finds child objects by TextEditorCreator's path constants, creates a RichTextEditor and a
 * ParagraphEditor over the main panel, and wraps each active LayoutElement under that panel in a
 * TextEditorItem. The RichText and Paragraph setters and the two UpdateUi methods pass straight
 * through to those editors, and the RichTextEditor also serves as the font manager. Toolbar items
 * are matched to ActionEnum values by GameObject name. Extension items are only registered by
 * AddExtendItem and are built into the editor panel by RefreshExtendItem.
 */
namespace MeldeLor.UI.TextEditor {
	using System.Collections.Generic;
	using UI;
	using UnityEngine;
	using UnityEngine.UI;

	public class TextEditor : MonoBehaviour, Interface.IUpdateUi, ITextEditorExtend {
		private bool _interactable = true;

		public bool Interactable {
			get { return _interactable; }
			// Without includeInactive, GetComponentsInChildren skips inactive children, so an item
			// hidden through SetItemEnable keeps its old interactable state when it is shown
			// again.
			set {
				_interactable = value;
				var selectables = GetComponentsInChildren<Selectable>();
				foreach (var s in selectables) s.interactable = _interactable;
				var imageTranstions = GetComponentsInChildren<ImageTranstion>();
				foreach (var i in imageTranstions) i.Interactable = _interactable;
				// Block is active exactly while the editor is not interactable; the setter needs
				// Awake to have run first, or _block is null.
				_block.gameObject.SetActive(!_interactable);
			}
		}

		public Button CloseButtton { get; set; }
		public RectTransform MainPanelTransform { get; private set; }

		/// <summary>
		/// Duplicates are decided by TextEditorExtendItem.Equals, which compares Name only.
		/// </summary>
		private readonly List<TextEditorExtendItem> _extendItems = new List<TextEditorExtendItem>();

		private Interface.IRichText _richText;

		public Interface.IRichText RichText {
			get { return _richText; }
			set {
				_richText = value;
				SetRichText(_richText);
			}
		}

		private Interface.IParagraph _paragraph;

		public Interface.IParagraph Paragraph {
			get { return _paragraph; }
			set {
				_paragraph = value;
				SetParagraph(_paragraph);
			}
		}

		private RichTextEditor _richTextEditor;
		private ParagraphEditor _paragraphEditor;

		public List<TextEditorItem> TextEditorItems { get; private set; }

		private RectTransform _editorPanel;
		/// <summary>
		/// Set to the same object as _richTextEditor in Awake, so font changes go through the rich
		/// text editor.
		/// </summary>
		private Interface.IFontMgr _fontMgr;
		private GameObject _block;

		private float _scale = 1.0f;

		public float Scale {
			get { return _scale; }
			set {
				_scale = value;
				// Each item clamps the value to 0.5–1.5 itself, so _scale can hold a value the
				// items do not use.
				foreach (var e in TextEditorItems) e.Scale = value;
			}
		}

		/// <summary>
		/// Each path must exist in the prefab; Transform.Find returns null for a missing path and
		/// the next member access throws.
		/// </summary>
		private void Awake() {
			_block = transform.Find(TextEditorCreator.Block).gameObject;
			CloseButtton = transform.Find(TextEditorCreator.CloseButton).GetComponent<Button>();
			CloseButtton.onClick.AddListener(CloseEditorPanel);
			MainPanelTransform = transform.Find(TextEditorCreator.MainPanel) as RectTransform;
			_editorPanel = transform.Find(TextEditorCreator.EditorPanel) as RectTransform;

			_richTextEditor = new RichTextEditor(MainPanelTransform);
			_richTextEditor.Initialization();

			_fontMgr = _richTextEditor;

			_paragraphEditor = new ParagraphEditor(MainPanelTransform);
			_paragraphEditor.Initialization();

			// GetComponentsInChildren also returns a LayoutElement on MainPanelTransform itself,
			// and it skips objects that are inactive at this point, so SetItemEnable and
			// SetItemSize can never reach those objects.
			TextEditorItems = new List<TextEditorItem>();
			var arrayLayoutElement = MainPanelTransform.GetComponentsInChildren<LayoutElement>();
			foreach (var layoutElement in arrayLayoutElement) {
				TextEditorItems.Add(new TextEditorItem(layoutElement.transform));
			}
		}

		private void Start() {
			_richTextEditor?.Start();
		}

		private void OnDestroy() {
			_richTextEditor.Release();
			_paragraphEditor.Release();
			_richText = null;
			_paragraph = null;
		}

		private void SetRichText(Interface.IRichText richText) {
			_richTextEditor.RichText = richText;
		}

		private void SetParagraph(Interface.IParagraph paragraph) {
			_paragraphEditor.Paragraph = paragraph;
		}

		/// <summary>
		/// Matched against item GameObject names with ToString, so each member must spell a leaf
		/// name from TextEditorCreator such as "Bold" or "Charspacing"; renaming a member breaks
		/// the match.
		/// </summary>
		public enum ActionEnum {
			Font,
			FontSize,
			Bold,
			Italic,
			Underline,
			Strike,
			TextColor,
			TextBgColor,
			TextDirection,
			LeftAlign,
			CenterAlign,
			RightAlign,
			JustifyAlign,
			UpperAlign,
			MiddleAlign,
			LowerAlign,
			SupMark,
			SubMark,
			Charspacing,
			Rowspacing,
			Hyperlink,
		}

		/// <summary>
		/// Only the first item whose name matches is changed. If no name matches, nothing happens.
		/// </summary>
		public void SetItemEnable(ActionEnum actionEnum, bool enable) {
			foreach (var e in TextEditorItems) {
				if (e.Target?.name != actionEnum.ToString()) continue;
				e.Enable = enable;
				break;
			}
		}

		public void SetItemSize(ActionEnum actionEnum, Vector2 size) {
			foreach (var e in TextEditorItems) {
				if (e.Target?.name != actionEnum.ToString()) continue;
				e.Size = size;
				break;
			}
		}

		public void AddFont(string fontName) {
			_fontMgr?.AddFont(fontName);
		}

		public void RemoveFont(string fontName) {
			_fontMgr?.RemoveFont(fontName);
		}

		public void UpdateRichTextUi(Interface.IRichTextInfo richTextInfo) {
			_richTextEditor?.UpdateUi(richTextInfo);
		}

		public void UpdateParagraphUi(Interface.IParagraphInfo paragraphInfo) {
			_paragraphEditor?.UpdateUi(paragraphInfo);
		}

		public void AddExtendItem(TextEditorExtendItem extendItem) {
			// An item whose Name is already registered is ignored, even if its prefab differs.
			if (_extendItems.Contains(extendItem)) return;
			_extendItems.Add(extendItem);
		}

		public void RemoveExtendItem(string itemName) {
			// Releasing first destroys the instance; then only the first item with that name is
			// removed.
			var findItem = _extendItems.Find(i => i.Name == itemName);
			if (findItem == null) return;
			findItem.Release();
			_extendItems.Remove(findItem);
		}

		public void RefreshExtendItem() {
			// Items that already have an instance are skipped, so repeated calls build only new
			// items. An item whose Prefab is null gets no instance and is tried again on the next
			// call.
			for (var i = 0; i < _extendItems.Count; i++) {
				var item = _extendItems[i];
				if (item.InstantiateGameObject)
					continue;
				item.ExecuteInstantiate();
				if (!item.InstantiateGameObject)
					continue;
				item.InstantiateGameObject.transform.SetParent(_editorPanel);
				// SetParent made the instance the last child. Left inserts it at MainPanel's index
				// and shifts MainPanel right; for example, MainPanel at 1 moves to 2 and the item
				// takes 1. Any other placement uses childCount, which keeps it last.
				int siblingIndex = (item.Placement == Placement.Left) ? MainPanelTransform.GetSiblingIndex() : _editorPanel.childCount;
				item.InstantiateGameObject.transform.SetSiblingIndex(siblingIndex);
				var layoutElement = item.InstantiateGameObject.AddComponent<LayoutElement>();
				var rectTransform = item.InstantiateGameObject.transform as RectTransform;
				// The width is taken from the instance's own rect, and flexibleHeight 1 lets the
				// layout stretch it vertically.
				layoutElement.preferredWidth = rectTransform.rect.width;
				layoutElement.flexibleHeight = 1;
				// Runs after parenting and layout setup, so the callback sees the placed object.
				item.OnInstantiated?.Execute(item.InstantiateGameObject);
			}
		}

		/// <summary>
		/// Only deactivates the object, so bound text and registered items survive a close.
		/// </summary>
		private void CloseEditorPanel() {
			gameObject.SetActive(false);
		}
	}
}
