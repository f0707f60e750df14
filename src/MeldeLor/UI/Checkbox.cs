/*
 * A CustomToggle subclass with no members of its own; RequireComponent makes Unity add a Toggle
 * whenever a Checkbox is added.
 */
using MeldeLor.UI.Editor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    [RequireComponent(
        typeof(Toggle)
        )]
    public class Checkbox : CustomToggle
    {
    }
}
