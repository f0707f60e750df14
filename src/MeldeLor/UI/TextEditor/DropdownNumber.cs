namespace MeldeLor.UI.TextEditor {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>
	/// A number picked from the Options of a drop-down or typed into its input field; the creator
	/// hands in both parts.
	/// </summary>
	public class DropdownNumber : MonoBehaviour, IDropdownNumber {
		[SerializeField]
		private DropdownInputField _dropdown;
		[SerializeField]
		private XInputField _inputField;
		private float _value;
		private float[] _options = new float[0];

		public UnityEvent<float> OnValueChanged { get; set; } = new UnityEvent<float>();

		public DropdownInputField Dropdown {
			get { return _dropdown; }
			set {
				_dropdown = value;
				_dropdown.onValueChanged.AddListener(OnOptionPicked);
			}
		}

		public XInputField InputField {
			get { return _inputField; }
			set {
				_inputField = value;
				_inputField.onEndEdit.AddListener(OnEndEdit);
			}
		}

		public float[] Options {
			get { return _options; }
			set {
				_options = value;
				_dropdown.options.Clear();
				_dropdown.AddOptions(new List<string>(Array.ConvertAll(_options, o => o.ToString())));
				ShowValue();
			}
		}

		/// <summary>
		/// OnValueChanged fires only on a real change; a value that is not among the Options leaves
		/// the drop-down with no option picked.
		/// </summary>
		public float Value {
			get { return _value; }
			set {
				if (_value == value) return;
				_value = value;
				ShowValue();
				OnValueChanged.Invoke(_value);
			}
		}

		private void ShowValue() {
			_inputField.text = _value.ToString();
			_dropdown.value = Array.IndexOf(_options, _value);
		}

		private void OnOptionPicked(int index) {
			if (index >= 0) Value = _options[index];
		}

		/// <summary>
		/// Text that is not a number puts the current value back.
		/// </summary>
		private void OnEndEdit(string text) {
			float value;
			if (float.TryParse(text, out value)) Value = value;
			else ShowValue();
		}
	}
}
