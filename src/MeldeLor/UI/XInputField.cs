using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// The library's input field; DropdownInputField and DropdownNumber are built on it.
    /// </summary>
    public class XInputField : InputField
    {
    }
}
