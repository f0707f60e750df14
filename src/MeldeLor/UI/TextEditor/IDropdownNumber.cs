/*
 * Declares a numeric dropdown with its current value, its change event and its float options.
 */
using UnityEngine.Events;

namespace MeldeLor.UI.TextEditor
{
    public interface IDropdownNumber
    {
        float Value { get; set; }
        UnityEvent<float> OnValueChanged { get; set; }
        float[] Options { get; set; }
    }
}
