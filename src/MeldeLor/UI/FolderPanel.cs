/*
 * Manages a vertical panel of collapsible sections kept under the first child carrying a
 * ContentSizeFitter. CheckItem verifies that each added item has its required parts before the
 * item is reparented into that container. RefreshInspectorData then restyles the container and
 * gives each item's TitleButton a click listener that shows or hides the item's second child and
 * swaps the title icon. Start runs the refresh once, and each AddItemToInspector runs it again, so
 * every item present, old or new, is rewired after each addition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MeldeLor.UI
{
    public class FolderPanel : MonoBehaviour
    {

        [Tooltip("设置标题栏的打开状态图标")]
        public Sprite _titleIconOpen = null;
        [Tooltip("设置标题栏的关闭状态图标")]
        public Sprite _titleIconClose = null;
        List<LayoutElement> _elementList = new List<LayoutElement>();
        List<Button> _buttonList = new List<Button>();
        List<Transform> _containerList = new List<Transform>();
        Transform _container;
        // Use this for initialization
        void Start()
        {
            RefreshInspectorData();
        }


        public void ClearAllInspectorItem()
        {
            _container = GetContainer();
            // Destroy only takes effect at the end of the frame, so childCount does not shrink
            // during the loop and each child index is reached once.
            for (int i = 0; i < _container.childCount; i++)
            {
                if (_container.childCount <= 0)
                {
                    return;
                }
                Destroy(_container.GetChild(i).gameObject);
                Resources.UnloadUnusedAssets();
            }

        }

        /// <summary>
        /// CheckItem throws before the hierarchy is touched, so an item missing a required part is
        /// never parented into the container.
        /// </summary>
        public void AddItemToInspector(GameObject itemObj)
        {
            CheckItem(itemObj);
            _container = GetContainer();
            itemObj.transform.SetParent(_container);
            RefreshInspectorData();

        }
        /// <summary>
        /// Each missing part raises an ArgumentNullException whose message names it. Content is
        /// looked up by name here, but the refresh toggles the item's child at index 1, so Content
        /// must also be that second child.
        /// </summary>
        void CheckItem(GameObject item)
        {
            if (item == null) throw new System.ArgumentNullException("item");
            LayoutElement layoutElement = item.GetComponent<LayoutElement>();
            if (layoutElement == null) throw new System.ArgumentNullException("layoutElement 请给子项添加LayoutElement");
            VerticalLayoutGroup verticalLayout = item.GetComponent<VerticalLayoutGroup>();
            if (verticalLayout == null) throw new System.ArgumentNullException("verticalLayout 请给子项添加VerticalLayoutGroup");
            Transform buttonItem = item.transform.Find("TitleButton");
            if (buttonItem == null) throw new System.ArgumentNullException("buttonItem 请在item中添加标题按钮");
            Transform content = item.transform.Find("Content");
            if (content == null) throw new System.ArgumentNullException("content 请在item中添加内容容器");

        }
        public void RefreshInspectorData()
        {
            _container = GetContainer();
            // Background colour and spacing are reapplied on every refresh, overriding whatever
            // values the container had before.
            _container.GetComponent<Image>().color = new Color32(90, 90, 90, 255);
            _container.GetComponent<VerticalLayoutGroup>().spacing = 0.5f;
            for (int i = 0; i < _container.childCount; i++)
            {
                LayoutElement layoutElement = _container.GetChild(i).GetComponent<LayoutElement>();
                // An item without a LayoutElement gets one added here rather than being rejected,
                // unlike in CheckItem.
                if (layoutElement == null) layoutElement = _container.GetChild(i).gameObject.AddComponent<LayoutElement>();
                if (layoutElement == null) return;
                Button buttonItem = layoutElement.transform.Find("TitleButton").GetComponent<Button>();
                if (buttonItem == null) throw new System.ArgumentNullException("buttonItem 找不到content下的Titlebutton");
                // Section titles come from the item's GameObject name, so renaming the object
                // changes its label on the next refresh.
                buttonItem.GetComponentInChildren<Text>().text = layoutElement.name;
                Image img = buttonItem.transform.Find("Image").GetComponent<Image>();
                if (img == null) throw new System.ArgumentNullException("img 找不到icon对应的image");
                GameObject content = layoutElement.transform.GetChild(1).gameObject;
                // Captured per item by the listener below, so each section keeps its own open or
                // closed state; a refresh takes it, and the icon, from the content as it is.
                bool hide = !content.activeSelf;
                // For example, an item whose content is inactive starts with hide true and the
                // closed icon. Its first click sets hide to false, activates the content and shows
                // the open icon.
                img.sprite = hide ? _titleIconClose : _titleIconOpen;
                // The listener of an earlier refresh is dropped, so one click toggles once.
                buttonItem.onClick.RemoveAllListeners();
                buttonItem.onClick.AddListener(() =>
                {
                    hide = !hide;
                    if (hide)
                    {
                        ChangeStatus(img, content, _titleIconClose, false);
                    }
                    else
                    {
                        ChangeStatus(img, content, _titleIconOpen, true);
                    }
                });

            }
        }


        void ChangeStatus(Image img, GameObject content, Sprite currentSprite, bool isOpen)
        {
            img.sprite = currentSprite;
            content.SetActive(isOpen);
        }
        #region Utility

        void AddToList(LayoutElement elementItem, Button buttonItem, Transform content)
        {
            _elementList.Add(elementItem);
            _buttonList.Add(buttonItem);
            _containerList.Add(content);
        }
        void ClearList()
        {
            _elementList.Clear();
            _buttonList.Clear();
            _containerList.Clear();
        }
        /// <summary>
        /// 获取container
        /// </summary>
        /// <returns></returns>
        Transform GetContainer()
        {
            // Searches this object and its descendants depth-first, skipping inactive ones, and
            // takes the first ContentSizeFitter found, so the container must be the first such
            // object.
            Transform container = GetComponentInChildren<ContentSizeFitter>().transform;
            if (container == null) throw new System.ArgumentNullException("container");
            return container;
        }

        #endregion
    }

}
