/*
 * Drives one menu item and the submenu beneath it: the item's button, a "ChildMenu" node holding
 * its sub-items, and selected and arrow images under "Button". A click on a cascading item closes
 * its own subtree and its siblings' submenus, then either opens its submenu or, when it has no
 * sub-items, raises OnClickEvent; items of type Button only raise the event. Sub-items are tracked
 * in Children as they are added or removed, and each change lays out the ChildMenu node again,
 * placing it beside or below the item according to the layout type and whether _parentIndex is
 * zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class MenuChild : MonoBehaviour
    {
        Button _button;
        Transform _childMenuNode;
        /// <summary>
        /// Toggle state for ShowOrHideChildForControl; because it starts false, the first call
        /// hides.
        /// </summary>
        bool _isHided = false;

        [SerializeField]
        LayoutType _layoutType = LayoutType.HorizontalRight;

        ChildMenuType _childType = ChildMenuType.Cascade;

        /// <summary>
        /// Zero makes the item behave as top-level: its submenu opens below it and, in horizontal
        /// layout, its arrow is not rotated.
        /// </summary>
        [SerializeField]
        int _parentIndex;
        [SerializeField][HideInInspector]
        public List<MenuChild> Children = new List<MenuChild>();
        Transform _selectedImage;
        Transform _arrowImge;
        [HideInInspector]
        Image ButtonImage;
        [HideInInspector]
        Text ButtonText;
        [SerializeField][HideInInspector]
        public int Index = 0;
        [HideInInspector]
        public UnityEvent OnClickEvent;
        [HideInInspector]
        public Color TextNormalColor = new Color(0,0,0,1);
        [HideInInspector]
        public Color TextSelectColor = new Color(1,1,1,1);
        
        
        public ChildMenuType ChildType
        {
            get { return _childType; }
            set { _childType = value; }
        }
        
        /// <summary>
        /// Components are looked up first because the listener is attached to the button found by
        /// that lookup.
        /// </summary>
        void Awake()
        {
            InitComponents();
            _button.onClick.AddListener(OnClickButton);
        }
        

        /// <summary>
        /// Paths are relative to this item, so renaming "ChildMenu", "Button", "SelectedImage" or
        /// "ArrowImage" leaves these fields null.
        /// </summary>
        void InitComponents()
        {
            _button = transform.GetComponentInChildren<Button>();
            ButtonText = _button.GetComponentInChildren<Text>();
            ButtonImage = _button.GetComponentInChildren<Image>();
            _childMenuNode = transform.Find("ChildMenu");
            _selectedImage = transform.Find("Button/SelectedImage");
            _arrowImge = transform.Find("Button/ArrowImage");
        }

        /// <summary>
        /// The lookups are repeated on every click. Closing everything first leaves only one branch
        /// open at a level; this item's submenu is then reopened if it has children.
        /// </summary>
        public void OnClickButton()
        {
            InitComponents();
            if (ChildType == ChildMenuType.Button)
            {
                OnClickEvent?.Invoke();
            }
            else
            {
                HideChildrenMenu();
                if (Children.Count == 0)
                    OnClickEvent?.Invoke();
                else
                    ShowChildMenu();
            }
            
        }
        
        /// <summary>
        /// Each level of the recursion also closes its own siblings' menus, so every submenu under
        /// this item's parent ends up closed.
        /// </summary>
        public void HideChildrenMenu()
        {
            HideChildMenuRecursively();
            HideBrotherChildMenu();
        }

        /// <summary>
        /// Children are updated before this item so the whole subtree shares one layout type; each
        /// of them lays out its own node.
        /// </summary>
        public void SetLayoutType(LayoutType layoutType)
        {
            _layoutType = layoutType;
            foreach (var menuChild in Children)
            {
                menuChild.SetLayoutType(layoutType);
            }
            ChangeLayoutType();
        }

        /// <summary>
        /// Stores the placement state and positions the submenu node right away.
        /// </summary>
        public void Init(int parentIndex = 0, int index = 0, LayoutType layoutType = LayoutType.HorizontalRight)
        {
            _parentIndex = parentIndex;
            _layoutType = layoutType;
            Index = index;
            ChangeLayoutType();
        }

        /// <summary>
        /// Shows or hides only this item's submenu, leaving siblings and descendants as they are.
        /// </summary>
        public void ShowOrHideChildForControl()
        {
            if (_isHided)
            {
                ShowChildMenu();
                _isHided = false;
            }
            else
            {
                HideChildMenu();
                _isHided = true;
            }
        }

        /// <summary>
        /// Drop and Button items take no sub-items. The node is activated so the new item is
        /// visible, and the item is skinned after the layout runs.
        /// </summary>
        public void AddChildMenu()
        {
            if (ChildType == ChildMenuType.Drop || ChildType == ChildMenuType.Button) return;
            GameObject childMenu = new MenuCreatorEntity().CreateMenuChild(Index, CreateNewChildIndex());
            if(_childMenuNode == null)
                _childMenuNode = transform.Find("ChildMenu");
            _childMenuNode.gameObject.SetActive(true);
            childMenu.transform.SetParent(_childMenuNode.transform);
            childMenu.transform.localPosition = Vector3.zero;
            childMenu.transform.localScale = Vector3.one;
            childMenu.transform.localRotation = Quaternion.identity;
            Utility.SetLayerRecursively(childMenu, this.gameObject.layer);
            Children.Add(childMenu.GetComponent<MenuChild>());
            ChangeLayoutType();
            
            new MenuChildLocalSkinSuite().Apply(childMenu.gameObject);
        }

        /// <summary>
        /// Unlike AddChildMenu, this skips the type check, does not activate the node and applies
        /// no skin.
        /// </summary>
        public GameObject AddChildMenuForControl()
        {
            GameObject childMenu = new MenuCreatorEntity().CreateMenuChild(Index, CreateNewChildIndex());
            if(_childMenuNode == null)
                _childMenuNode = transform.Find("ChildMenu");
            childMenu.transform.SetParent(_childMenuNode.transform);
            childMenu.transform.localPosition = Vector3.zero;
            childMenu.transform.localScale = Vector3.one;
            childMenu.transform.localRotation = Quaternion.identity;
            Utility.SetLayerRecursively(childMenu, this.gameObject.layer);
            Children.Add(childMenu.GetComponent<MenuChild>());
            ChangeLayoutType();

            return childMenu.gameObject;
        }
        
        /// <summary>
        /// Puts the parent in the hundreds: an item with Index 2 and three children gives 2*100+3+1
        /// = 204.
        /// </summary>
        public int CreateNewChildIndex()
        {
           return Index * 100 + Children.Count + 1;
        }
        public void RemoveChildMenu()
        {
            if (Children.Count == 0) return;
            MenuChild child = Children[Children.Count - 1];
            Children.RemoveAt(Children.Count - 1);
            DestroyImmediate(child.gameObject);
            ChangeLayoutType();
			
        }
        

        /// <summary>
        /// The text is found by the name "Text" under the button on every call.
        /// </summary>
        void ChangeTextColor(bool isWhite)
        {
            if (isWhite)
            {
                _button.transform.Find("Text").GetComponent<Text>().color = TextSelectColor;
            }
            else
            {
                _button.transform.Find("Text").GetComponent<Text>().color = TextNormalColor;
            }
        }
        
        /// <summary>
        /// Sets the rotation about z, in degrees.
        /// </summary>
        void ChangeArrowRotation(int value)
        {
            _arrowImge.transform.localRotation = Quaternion.Euler(0,0,value);
        }
        
        /// <summary>
        /// The highlight keeps its colour and only has its alpha set to 1.
        /// </summary>
        void ShowChildMenu()
        {
            if(_childMenuNode == null)
                _childMenuNode = transform.Find("ChildMenu");

            if(_selectedImage == null)
                _selectedImage = transform.Find("Button/SelectedImage");
            _childMenuNode.gameObject.SetActive(true);
            Color c = _selectedImage.GetComponent<Image>().color;
            _selectedImage.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 1);
            ChangeTextColor(true);
            CheckArrowDirection();
        }

        /// <summary>
        /// In horizontal layout only nested items (_parentIndex not zero) rotate the arrow, since
        /// their submenus open to the side; in vertical layout every item rotates it.
        /// </summary>
        public void CheckArrowDirection()
        {
            if (_layoutType == LayoutType.HorizontalRight)
            {
                if(_parentIndex != 0)
                    ChangeArrowRotation(90);
            }
            else
            {
                ChangeArrowRotation(90);
            }
        }
        /// <summary>
        /// Fades the highlight to alpha 0 and restores the normal text colour.
        /// </summary>
        public void HideChildMenu()
        {
            if(_childMenuNode == null)
                _childMenuNode = transform.Find("ChildMenu");
            
            if(_selectedImage == null)
                _selectedImage = transform.Find("Button/SelectedImage");

            _childMenuNode.gameObject.SetActive(false);
            Color c = _selectedImage.GetComponent<Image>().color;
            _selectedImage.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0);
            ChangeTextColor(false);
        }
        
        
        /// <summary>
        /// Needs a parent transform. For each sibling MenuChild, it closes the sibling's own
        /// submenu and the submenus of that sibling's direct children.
        /// </summary>
        void HideBrotherChildMenu()
        {
            List<MenuChild> brother = new List<MenuChild>();
            foreach (Transform child in this.transform.parent)
            {
                MenuChild menu  = child.GetComponent<MenuChild>();
                if (menu != null && menu != this)
                    brother.Add(menu);
            }

            foreach (var menu in brother)
            {
                foreach (var menuChild in menu.Children)
                {
                    menuChild.HideChildMenu();
                }
                menu.HideChildMenu();
            }
        }
        
        /// <summary>
        /// Depth first, so descendants close before this item does.
        /// </summary>
        void HideChildMenuRecursively()
        {
            foreach (var child in Children)
            {
                child.HideChildrenMenu();
            }

            HideChildMenu();
        }
        
        
        /// <summary>
        /// The submenu always stacks vertically; the layout type only decides where it sits.
        /// Anchors and pivot are top-centre, so the anchored position is measured from the item's
        /// top edge.
        /// </summary>
        void ChangeLayoutType()
        {
            if(_childMenuNode == null)
                _childMenuNode = transform.Find("ChildMenu");

            VerticalLayoutGroup vertical = _childMenuNode.GetComponent<VerticalLayoutGroup>();
            HorizontalLayoutGroup horizontal = _childMenuNode.GetComponent<HorizontalLayoutGroup>();
            if (vertical)
                DestroyImmediate(vertical);
            else
                DestroyImmediate(horizontal);

            _childMenuNode.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 0;

            RectTransform parentRect = this.GetComponent<RectTransform>();
            var childMenuRect = _childMenuNode.GetComponent<RectTransform>();
            childMenuRect.anchorMin = new Vector2(0.5f,1);
            childMenuRect.anchorMax = new Vector2(0.5f,1);
            childMenuRect.pivot = new Vector2(0.5f,1f);

            switch (_layoutType)
            {
                case LayoutType.HorizontalRight:
                    // A top-level item moves the node down by the item's height; any other item
                    // moves it right by the item's width.
                    childMenuRect.anchoredPosition3D = _parentIndex == 0 ? new Vector3(0,-parentRect.rect.height, 0) : new Vector3(parentRect.rect.width,0 , 0);
                    break;
                case LayoutType.VerticalRight:
                    childMenuRect.anchoredPosition3D = new Vector3(parentRect.rect.width,0,0);
                    break;
                    
            }


            // With no children the node keeps its previous size.
            if (Children.Count == 0) return;

            // The first child's button sets the size: a 100×30 button with three children gives a
            // 100×90 node.
            Rect size = Children[0].transform.Find("Button").GetComponent<RectTransform>().rect;
            childMenuRect.sizeDelta = new Vector2(size.width, size.height * Children.Count);


        }


    }
}
