/*
 * Builds a checkbox through the inherited Create(name), sets its Label child's text and then adds
 * the Checkbox component. If the built object has no Label child, Find returns null and the
 * GetComponent call throws.
 */
using MeldeLor.UI.Editor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class CheckboxCreator : CustomToggleCreator
    {
        #region Overrides of ControlCreator

        public override GameObject Create()
        {
            var go = Create("Checkbox");

            var label = go.transform.Find("Label").GetComponent<Text>();
            label.text = "Checkbox";
            
            go.AddComponent<Checkbox>();

            return go;
        }

        #endregion
    }
}
