/*
 * Builds one 94x30 menu entry. It has a button whose icon is moved to x=14, a transparent
 * "SelectedImage" that ignores raycasts placed behind the button's other children, an "ArrowImage"
 * at x=38 in front of them, and an empty "ChildMenu" root. A MenuChild component is then attached
 * and initialized with the given indices and a HorizontalRight layout.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    internal class MenuCreatorEntity
    {
        /// <summary>
        /// One size shared by the entry root, the button, the selected image and the child menu
        /// root.
        /// </summary>
        private readonly Vector2 _menuSize = new Vector2(94, 30);
        
        /// <summary>
        /// /创建一个子菜单对象
        /// </summary>
        public GameObject CreateMenuChild(int parentIndex = 0, int index = 0)
        {
            GameObject go = UICreator.CreateUIElementRoot("MenuChild", _menuSize);

            ButtonCreator buttonCreator = new ButtonCreator();
            GameObject btn = buttonCreator.Create();
            btn.GetComponent<RectTransform>().sizeDelta = _menuSize;
            // SetParent with one argument keeps the button's world position rather than resetting
            // its local placement.
            btn.transform.SetParent(go.transform);
            ///调整图标位置
            btn.transform.Find("Icon").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(14, 0, 0);
            ImageCreator imageCreator = new ImageCreator();
            GameObject selImage = imageCreator.Create();
            selImage.name = "SelectedImage";
            selImage.GetComponent<RectTransform>().sizeDelta = _menuSize;
            Image image = selImage.GetComponent<Image>();
            var tempColor = image.color;
            image.color = new Color(tempColor.r,tempColor.g,tempColor.b,0);
            image.raycastTarget = false;
            // The button is found by the name "Button" under go, so this depends on the button
            // object carrying that name.
            selImage.transform.SetParent(go.transform.Find("Button"));
            // As the first sibling, the image is drawn behind the button's other children.
            selImage.transform.SetAsFirstSibling();

            /// 创建箭头
            var arrowImg = imageCreator.Create();
            arrowImg.name = "ArrowImage";
            arrowImg.GetComponent<RectTransform>().sizeDelta = new Vector2(10,10);
            Image selArrowImage = selImage.GetComponent<Image>();
            //选中面板不接受射线
            selArrowImage.raycastTarget = false;
            var tempColor2 = selArrowImage.color;
            selArrowImage.color = new Color(tempColor2.r,tempColor2.g,tempColor2.b,0);

            arrowImg.transform.SetParent(go.transform.Find("Button"));
            arrowImg.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(38, 0, 0);
            // As the last sibling, the arrow is drawn above the button's other children.
            arrowImg.transform.SetAsLastSibling();
            
            // 创建子菜单面板
            GameObject childMenu = UICreator.CreateUIElementRoot("ChildMenu", _menuSize);
            childMenu.transform.SetParent(go.transform);
            
            // MenuChild is attached only after all the children exist.
            MenuChild menuChild = go.AddComponent<MenuChild>();
            menuChild.Init(parentIndex, index, LayoutType.HorizontalRight);//HorizontalRight
            

            
            return go;
        }
        
    }
}
