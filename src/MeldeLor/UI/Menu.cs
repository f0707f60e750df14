/*
 * Keeps a top-level menu bar whose items are the MenuChild components found on its direct child
 * transforms. Items are created through MenuCreatorEntity, parented here and put on this object's
 * layer, and then the bar is laid out again. ChangeLayoutType swaps in a horizontal or vertical
 * layout group, resizes this RectTransform to fit every item and pushes the layout type down
 * through each item's submenu tree. Awake rebuilds the item list and closes every item's submenu,
 * and the skin suite restyles items added through AddChildMenu.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using MeldeLor.UI.Extension;
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class Menu : MonoBehaviour
    {
        /// <summary>
        /// Passed as the first argument when each item is created.
        /// </summary>
        [SerializeField]readonly int menuIndex = 0;
        [SerializeField][HideInInspector]LayoutType _layoutType = LayoutType.HorizontalRight;
        [HideInInspector][SerializeField]List<MenuChild> menuChildList = new List<MenuChild>();
        /// <summary>
        /// Applied only to items added through AddChildMenu.
        /// </summary>
        ISkinSuite _skinSuite = new MenuChildLocalSkinSuite();
        /// <summary>
        /// Every read rescans the child transforms, so the returned list matches the hierarchy at
        /// that moment; the same list object is cleared and refilled in place.
        /// </summary>
        public List<MenuChild> MenuChildList
        {
            get
            {
                RefrshChildList();

                return menuChildList;
            }

            set
            {
                menuChildList = value;
            }
        }

        public void RefreshSkin(GameObject target)
        {
            _skinSuite?.Apply(target);
        }

        /// <summary>
        /// Setting the value it already holds does nothing, so a caller that must rebuild the
        /// layout for an unchanged type calls ChangeLayoutType directly.
        /// </summary>
        public LayoutType CurrentLayoutType
        {
            get => _layoutType;
            set
            {
                if(_layoutType == value) return;
                _layoutType = value;
                ChangeLayoutType();
            }
        }

        void Awake()
        {
            Init();
        }
        
        /// <summary>
        /// The list is rescanned before the layout runs so the new item counts toward the bar's
        /// size, and the skin is applied last, to the new item only.
        /// </summary>
        public void AddChildMenu()
        {
            GameObject childMenu = new MenuCreatorEntity().CreateMenuChild(menuIndex, CreateNewIndex());
            childMenu.transform.SetParent(this.transform);
            childMenu.transform.localPosition = Vector3.zero;
            childMenu.transform.localScale = Vector3.one;
            childMenu.transform.localRotation = Quaternion.identity;
            Utility.SetLayerRecursively(childMenu, this.gameObject.layer);
            
            RefrshChildList();
            
            ChangeLayoutType();
            
            RefreshSkin(childMenu.gameObject);

        }

        /// <summary>
        /// Does the same as AddChildMenu but returns the new item and applies no skin.
        /// </summary>
        public GameObject AddChildMenuForControl()
        {
            GameObject childMenu = new MenuCreatorEntity().CreateMenuChild(menuIndex, CreateNewIndex());
            childMenu.transform.SetParent(this.transform);
            childMenu.transform.localPosition = Vector3.zero;
            childMenu.transform.localScale = Vector3.one;
            childMenu.transform.localRotation = Quaternion.identity;
            Utility.SetLayerRecursively(childMenu, this.gameObject.layer);
            
            RefrshChildList();
            
            ChangeLayoutType();

            return childMenu.gameObject;
        }
        
        /// <summary>
        /// Closes only each item's own submenu; deeper levels are not visited.
        /// </summary>
        public void Init()
        {
            RefrshChildList();
            
            foreach (var menuChild in menuChildList)
            {
                menuChild.HideChildMenu();
            }
        }
        
        /// <summary>
        /// One past the stored count, so three items give index 4; the stored list is read without
        /// a rescan.
        /// </summary>
        public int CreateNewIndex()
        {
           return menuChildList.Count+1;
        }
        /// <summary>
        /// Removes the last entry of the stored list rather than of a fresh scan, destroys it at
        /// once and resizes the bar for the items that remain.
        /// </summary>
        public void RemoveChildMenu()
        {
            if (menuChildList.Count == 0) return;
            MenuChild child = menuChildList[menuChildList.Count - 1];
            menuChildList.RemoveAt(menuChildList.Count - 1);
            DestroyImmediate(child.gameObject);
            ChangeLayoutType();
			
        }


        /// <summary>
        /// Whichever layout group exists is destroyed before the new one is added. The bar's size
        /// is the first item's sizeDelta multiplied along the layout axis: four items of 80×30 give
        /// 320×30 horizontally or 80×120 vertically. With no items the method returns right after
        /// adding the group, so no size is set and no item is updated.
        /// </summary>
        public void ChangeLayoutType()
        {
            if (_layoutType == LayoutType.HorizontalRight)
            {
                VerticalLayoutGroup vertical = this.gameObject.GetComponent<VerticalLayoutGroup>();
                HorizontalLayoutGroup horizontal = this.gameObject.GetComponent<HorizontalLayoutGroup>();
                if (vertical)
                    DestroyImmediate(vertical);
                else
                    DestroyImmediate(horizontal);

                this.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = 0;
                if(menuChildList.Count == 0) return;
                Vector2 size = this.menuChildList[0].GetComponent<RectTransform>().sizeDelta;
                this.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * menuChildList.Count, size.y);
                
            }
            else if (_layoutType == LayoutType.VerticalRight)
            {
                VerticalLayoutGroup vertical = this.gameObject.GetComponent<VerticalLayoutGroup>();
                HorizontalLayoutGroup horizontal = this.gameObject.GetComponent<HorizontalLayoutGroup>();
                if (vertical)
                    DestroyImmediate(vertical);
                else
                    DestroyImmediate(horizontal);

                this.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 0;
                if(menuChildList.Count == 0) return;
                Vector2 size = this.menuChildList[0].GetComponent<RectTransform>().sizeDelta;
                this.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, size.y * menuChildList.Count);
                
            }

            // Reached only when there is at least one item; each item passes the type down through
            // its own submenus.
            foreach (var menuChild in menuChildList)
            {
                menuChild.SetLayoutType(_layoutType);
            }
        }
        
        /// <summary>
        /// Iterating a Transform visits direct children only, so nested submenu items never enter
        /// this list.
        /// </summary>
        void RefrshChildList()
        {
            menuChildList.Clear();
            foreach (Transform child in transform)
            {
                MenuChild menu = child.GetComponent<MenuChild>();
                if (menu != null)
                {
                    menuChildList.Add(menu);
                }
            }
        }
        
        

        /// <summary>
        /// Each item's call also closes its siblings' menus and its whole submenu tree.
        /// </summary>
        public void HideChildMenu()
        {
            foreach (var menu in menuChildList)
            {
                menu.HideChildrenMenu();
            }
        }
    }
}
