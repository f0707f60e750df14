/*
 * Describes one extension panel: a name, a prefab, a Placement, the instance made from the prefab,
 * and an optional ICommand that TextEditor runs after placing that instance. ExecuteInstantiate
 * creates the instance and Release destroys it. Clone copies the description and the command but
 * not the instance.
 */
namespace MeldeLor.UI.TextEditor {
	using System;
	using UnityEngine;
	public class TextEditorExtendItem : IEquatable<TextEditorExtendItem> {
		public string Name { get; private set; }
		public GameObject Prefab { get; private set; }
		public Placement Placement { get; private set; }
		public ICommand OnInstantiated { get; set; }
		public GameObject InstantiateGameObject { get; set; }

		public TextEditorExtendItem(string name, GameObject prefab, Placement placement) {
			// A null name becomes empty, so GetHashCode and name lookups do not throw.
			Name = string.IsNullOrEmpty(name) ? string.Empty : name;
			Prefab = prefab;
			Placement = placement;
		}

		public void Release() {
			if (InstantiateGameObject)
				UnityEngine.Object.Destroy(InstantiateGameObject);
			InstantiateGameObject = null;
		}

		public void ExecuteInstantiate() {
			if (!Prefab)
				return;
			InstantiateGameObject = UnityEngine.Object.Instantiate(Prefab);
		}

		/// <summary>
		/// Equality and GetHashCode depend on Name only, so hashed collections treat items with the
		/// same name as the same.
		/// </summary>
		public bool Equals(TextEditorExtendItem other) {
			if (other == null)
				return false;
			return Name == other.Name;
		}

		public override int GetHashCode() {
			return Name.GetHashCode();
		}

		public TextEditorExtendItem Clone() {
			// The clone starts with no instance, even when this item has one.
			TextEditorExtendItem item = new TextEditorExtendItem(string.Copy(Name), Prefab, Placement);
			if (OnInstantiated != null)
				item.OnInstantiated = (ICommand)OnInstantiated.Clone();
			return item;
		}
	}
}
