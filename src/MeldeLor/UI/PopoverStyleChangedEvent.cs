/*
 * A UnityEvent subclass whose listeners receive a PopoverStyle argument.
 */
using UnityEngine.Events;

namespace MeldeLor.UI
{
    public class PopoverStyleChangedEvent : UnityEvent<PopoverStyle> { }
}
