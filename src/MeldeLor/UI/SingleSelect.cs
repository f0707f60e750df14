using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
	
namespace MeldeLor.UI
{
	/// <summary>
	/// Turns a Toggle into one option of an exclusive choice group, keyed by groupID, where at most
	/// one option is on and allowAllOff decides whether the group may end up empty.
	/// </summary>
	public class SingleSelect : MonoBehaviour
	{
		/// <summary>
		/// NoGroup (-1) keeps the toggle standalone; the manager treats -1 as having no group data.
		/// </summary>
		public enum GroupID
		{
			NoGroup = -1,
			Group0 = 0, Group1, Group2, Group3, Group4, Group5, Group6, Group7, Group8, Group9, Group10,
			Group11, Group12, Group13, Group14, Group15, Group16, Group17, Group18, Group19, Group20,
			Group21, Group22, Group23, Group24, Group25, Group26, Group27, Group28, Group29, Group30,
			Group31, Group32, Group33, Group34, Group35, Group36, Group37, Group38, Group39, Group40,
			Group41, Group42, Group43, Group44, Group45, Group46, Group47, Group48, Group49, Group50,
			Group51, Group52, Group53, Group54, Group55, Group56, Group57, Group58, Group59, Group60,
			Group61, Group62, Group63, Group64, Group65, Group66, Group67, Group68, Group69, Group70,
			Group71, Group72, Group73, Group74, Group75, Group76, Group77, Group78, Group79, Group80,
			Group81, Group82, Group83, Group84, Group85, Group86, Group87, Group88, Group89, Group90,
			Group91, Group92, Group93, Group94, Group95, Group96, Group97, Group98, Group99, Group100
		}

		/// <summary>
		/// Setting this spreads the flag to every other member of the group through
		/// SetGroupAllowAllOff, which writes only the field, so the spread never recurses. Set
		/// before Start, it is only kept and goes to the manager when Start registers the toggle.
		/// </summary>
		public bool GroupAllowAllOff
		{
			get { return _groupAllowAllOff; }
			set
			{
				_groupAllowAllOff = value;
				if (null == _singleSelectControlManager) return;
				var group = _singleSelectControlManager.GetGroup((int)groupID);
				if (null == group) return;
				group.allowAllOff = value;
				var toggles = group.toggles;
				foreach (var toggle in toggles)
				{
					if (_toggle == toggle)continue;
					toggle.transform.GetComponent<SingleSelect>().SetGroupAllowAllOff(value);
				}
			}
		}

		public GroupID groupID = GroupID.NoGroup;
		private bool _groupAllowAllOff;
		public bool HideBkOnChecked = false;
		[HideInInspector]public Toggle _toggle;
		private Image _background;
		private SingleSelectControlManager _singleSelectControlManager;
		// Use this for initialization
		void Start()
		{
			_toggle = this.gameObject.GetComponent<Toggle>();
			_background = transform.Find("BackgroundArea/Background").GetComponent<Image>();
			_singleSelectControlManager = SingleSelectControlManager.GetInstance();
			// The manager may turn this toggle off if the group already has an active element, so
			// registration comes before the listener is attached.
			RegisterToGroup((int)groupID, _toggle,_groupAllowAllOff);
			_toggle.onValueChanged.AddListener(isOn => { OnToggleValueChanged(_toggle); });
		}
		
		private void RegisterToGroup(int groupId, Toggle toggle)
		{
			if (null == _singleSelectControlManager) return;
			_singleSelectControlManager.RegisterToGroup((int)groupID, _toggle, _groupAllowAllOff);
		}
		
		/// <summary>
		/// Returns the label of the first option that is on, or null when none is on; a standalone
		/// toggle reports only its own label.
		/// </summary>
		public string GetSelectedElementText()
		{
			string strValue = null;
			if (GroupID.NoGroup == groupID)
			{
				if (_toggle.isOn)
				{
					strValue= _toggle.transform.Find("LabelArea/Label").GetComponent<Text>().text;
				}
				return strValue;
			}

			var toggles = _singleSelectControlManager.GetGroup((int) groupID).toggles;
			foreach (var toggle in toggles)
			{
				if (false == toggle.isOn)continue;
				strValue= toggle.transform.Find("LabelArea/Label").GetComponent<Text>().text;
				break;
			}
			return strValue;
		}

		private void SetGroupAllowAllOff(bool allowAllOff)
		{
			_groupAllowAllOff = allowAllOff;
		}

		private void RegisterToGroup(int groupId, Toggle toggle, bool groupAllowAllOff)
		{
			if (null == _singleSelectControlManager) return;
			_singleSelectControlManager.RegisterToGroup((int)groupID, _toggle, groupAllowAllOff);
		}
		
		/// <summary>
		/// Runs after the toggle value has already changed; setting isOn again here re-enters this
		/// handler, where the same branch settles without changing the value again.
		/// </summary>
		private void OnToggleValueChanged(Toggle toggle)
		{
			var group = _singleSelectControlManager.GetGroup((int)groupID);
			if (false == toggle.isOn)
			{
				if (null == group)//This toggle dose not belong to any group
				{
					//do nothing
				}
				else if(null != group && group.allowAllOff == false)
				{
					// In a group that forbids empty selection, the active option cannot be
					// switched off by itself, so it is switched back on.
					if (_toggle == group.activeElement)
					{
						if(HideBkOnChecked)_background.enabled = false;
						_toggle.isOn = true;
						return;
					}
					if(HideBkOnChecked)_background.enabled = true;
					toggle.transform.GetComponent<SingleSelect>()._toggle.isOn = false;
					return;
				}
				if(HideBkOnChecked)_background.enabled = true;
				toggle.transform.GetComponent<SingleSelect>()._toggle.isOn = false;
				return;
			}
			//When this toggle value changed to be true, set others in the group to be false
			//According to the ToggleGroup, when several toggles in the same group are set to true,
			//it's active element will be the last element which value was set to true.
			if(HideBkOnChecked)_background.enabled =false;
			_toggle.isOn = true;
			if(group==null)return;
			// The option turned on last becomes the active element and every other member is
			// switched off.
			group.activeElement = toggle;
			var toggles = group.toggles;
			foreach (var tObj in toggles)
			{
				//Check my self.
				if(_toggle == tObj)continue;
				tObj.transform.GetComponent<SingleSelect>()._toggle.isOn = false;
			}
		}

		/// <summary>
		/// Drops this toggle from its group so later group loops do not reach a destroyed object.
		/// </summary>
		void OnDestroy()
		{
			if (null == _singleSelectControlManager) return;
			var group = _singleSelectControlManager.GetGroup((int)groupID);
			if (null == group) return;
			
			group.toggles.Remove(_toggle);
			if (group.activeElement == _toggle)
			{
				group.activeElement = null;
			}
		}
	}
}
