namespace MeldeLor.UI.TextEditor {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.UI;

	/// <summary>
	/// What RichTextEditor and ParagraphEditor share: the controls they look up under MainPanel,
	/// the listeners they add (Release drops them again) and the "Check" child that shows a
	/// button as on.
	/// </summary>
	public abstract class ToolbarEditor {
		protected readonly RectTransform _mainPanel;
		private readonly List<UnityEventBase> _events = new List<UnityEventBase>();

		/// <summary>
		/// Set while UpdateUi shows a state, so the controls' events do not send it back.
		/// </summary>
		protected bool _updatingUi;

		protected ToolbarEditor(RectTransform mainPanel) {
			_mainPanel = mainPanel;
		}

		public void Release() {
			foreach (var e in _events) e.RemoveAllListeners();
			_events.Clear();
		}

		protected void Send<T>(T target, Action<T> call) where T : class {
			if (target != null && !_updatingUi) call(target);
		}

		protected void Listen(UnityEvent unityEvent, UnityAction call) {
			unityEvent.AddListener(call);
			_events.Add(unityEvent);
		}

		protected void Listen<T>(UnityEvent<T> unityEvent, UnityAction<T> call) {
			unityEvent.AddListener(call);
			_events.Add(unityEvent);
		}

		/// <summary>
		/// The first Button at or under the path, inactive ones included.
		/// </summary>
		protected Button FindButton(string path) {
			return _mainPanel.Find(path).GetComponentInChildren<Button>(true);
		}

		/// <summary>
		/// A click turns the button's Check on or off and hands the new state on.
		/// </summary>
		protected Button Switch(string path, UnityAction<bool> call) {
			var button = FindButton(path);
			Listen(button.onClick, () => {
				var on = !button.transform.Find(TextEditorCreator.Check).gameObject.activeSelf;
				SetCheck(button, on);
				call(on);
			});
			return button;
		}

		protected static void SetCheck(Button button, bool on) {
			button.transform.Find(TextEditorCreator.Check).gameObject.SetActive(on);
		}

		/// <summary>
		/// A drop-down listing the spacings; picking one hands its value on.
		/// </summary>
		protected Dropdown Spacing(string path, List<float> spacings, UnityAction<float> call) {
			var dropdown = _mainPanel.Find(path).GetComponent<Dropdown>();
			dropdown.AddOptions(spacings.ConvertAll(s => s.ToString()));
			Listen(dropdown.onValueChanged, i => {
				if (i >= 0) call(spacings[i]);
			});
			return dropdown;
		}

		/// <summary>
		/// A value that is not listed leaves no option picked.
		/// </summary>
		protected static void ShowSpacing(Dropdown dropdown, List<float> spacings, float value) {
			dropdown.value = spacings.IndexOf(value);
		}
	}
}
