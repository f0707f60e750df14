/*
 * Builds a new unparented 22 by 22 GameObject named ColorSucker with a RectTransform, a
 * SuckerImage and a ColorSucker component, and returns it.
 */
using Object = System.Object;
using UnityEngine;

namespace MeldeLor.UI.Creator.Creator
{
    public class ColorSuckerCreator : ControlCreator
    {
        private const string ControlName = "ColorSucker";
        private readonly Vector2 _size = new Vector2(22f, 22f);

        public override GameObject Create()
        {
            GameObject go = new GameObject(ControlName);
            go.AddComponent<RectTransform>().sizeDelta = _size;
            go.AddComponent<SuckerImage>();
            go.AddComponent<ColorSucker>();
            return go;
        }
    }
}
