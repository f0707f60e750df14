/*
 * Copies each color the SelectableColor base reports onto an assigned Text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
	[DisallowMultipleComponent]
	[System.Serializable]
	public class TextSelectableColor : SelectableColor
	{
		[SerializeField]
		private Text _targetText = null;
		public Text TargetText
		{
			get
			{
				return _targetText;
			}
			set
			{
				_targetText = value;
				// A newly assigned Text starts at the normal color.
				if(value!=null)
					value.color = ColorBlock.NormalColor;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			OnSelectableColorChanged.AddListener((color, staus) =>
			{
				// Reads the property on each event, so later reassignments are followed.
				if(TargetText!=null)
					TargetText.color = color;
			});
		}
	}
}
