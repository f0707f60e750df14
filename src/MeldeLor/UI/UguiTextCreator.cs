/*
 * Makes a text element of ThickElementSize showing "New Text" on its root, with no children and no
 * selectable.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// A uGUI Text named "Text".
    /// </summary>
    public class UguiTextCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var go = UICreator.CreateUIElementRoot("Text", UIConfig.ThickElementSize);
            UICreator.AddText(go, "New Text");
            return go;
        }
    }
}
