/*
 * Keeps one shared registry, created lazily by GetInstance, that maps group ids to their toggles,
 * the active toggle and whether all may be off. RegisterToGroup moves a toggle into a group and
 * creates the group on first use. GetGroup returns the live GroupData, which callers edit
 * directly.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace MeldeLor.UI
{
	public class SingleSelectControlManager
	{
		private static SingleSelectControlManager _instance;
                
   public static SingleSelectControlManager GetInstance()
   {
      if (_instance == null)
      {
         _instance = new SingleSelectControlManager();
      }
      return _instance;
   }
   
   private Dictionary<int, GroupData> _groups = new Dictionary<int, GroupData>();

   public void RegisterToGroup(int groupId, Toggle toggle, bool groupAllowAllOff)
   {
      // Id -1 means no group, so the toggle is only taken out of any group it was in.
      if (-1 == groupId)
      {
         RemoveItemFromGroup(toggle, groupAllowAllOff);
         return;
      }

      //check whether this group has been in the database.
      //if not add it to the database.
      var bTargetGroup = false;
      foreach (var iCurGroup in _groups.Keys)
      {
         if (groupId == iCurGroup)
         {
            bTargetGroup = true;
            break;
         }
      }

      if (false == bTargetGroup)
      {
         _groups.Add(groupId, new GroupData());
         _groups[groupId].allowAllOff = toggle.GetComponent<SingleSelect>().GroupAllowAllOff;
      }
      // Re-registering a current member changes nothing; otherwise the toggle first leaves any
      // other group.
      if (_groups[groupId].toggles.Contains(toggle))return;
      RemoveItemFromGroup(toggle,groupAllowAllOff);
      //toggle maybe has been checked already,so we need to update the activeElement.
      if (toggle.isOn)
      {
         // The first checked toggle becomes the active one, and a later toggle that is already on
         // is switched off, keeping one checked toggle per group.
         if (null == _groups[groupId].activeElement)
         {
            _groups[groupId].activeElement = toggle;
         }
         else
         {
            toggle.isOn = false;
         }
      }

      // Once the group exists, its flag overrides the toggle's own, and the setter spreads it to
      // the members already listed.
      toggle.GetComponent<SingleSelect>().GroupAllowAllOff = _groups[groupId].allowAllOff;
      _groups[groupId].toggles.Add(toggle);
   }

   public GroupData GetGroup(int groupId)
   {
      // Asking for an id that was never registered throws, because the dictionary indexer is used.
      if (-1 == groupId) return null;
      return _groups[groupId];
   }
   
   //Removes the toggle from the group that holds it, if any.
   private void RemoveItemFromGroup(Toggle toggle, bool groupAllowAllOff)
   {
      foreach (var groupId in _groups.Keys)
      {
         var toggles = _groups[groupId].toggles;
         foreach (var curToggle in toggles)
         {
            if (toggle != curToggle)continue;
            toggles.Remove(toggle);
            if (_groups[groupId].activeElement == toggle)
            {
               _groups[groupId].activeElement = null;
            }
            return;
         }
      }
   }
   
   public class GroupData
   {
      public bool allowAllOff;
      public Toggle activeElement;
      public List<Toggle> toggles = new List<Toggle>();
   }
		
	}
}
