/*
 * Builds a new menu bar object: a transparent sliced Image plus a Menu component, with the object
 * and all its children on the UI layer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace   MeldeLor.UI
{
    public class MenuCreator:ControlCreator
    {
        readonly Vector2 _menuSize = new Vector2(94,30);

        public override GameObject Create()
        {
            GameObject obj = UICreator.CreateUIElementRoot("Menu", _menuSize);
            Image image = obj.AddComponent<Image>();
            image.type = Image.Type.Sliced;
            image.color = new Color(1,1,1,0);
            Menu menu = obj.AddComponent<Menu>();
            
            obj.layer = LayerMask.NameToLayer("UI");
            foreach (var child in menu.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = LayerMask.NameToLayer("UI");
            }
            
            // The layout type already defaults to HorizontalRight, so this setter returns early;
            // the explicit ChangeLayoutType call is what adds the layout group.
            menu.CurrentLayoutType = LayoutType.HorizontalRight;
            menu.ChangeLayoutType();
            return obj;
        }
    }
}
