/*
 * Exposes a UnityEvent taking one int, serializable for Inspector wiring.
 */
using System;
using UnityEngine.Events;

namespace MeldeLor.UI
{
    [Serializable]
    public class MessageBoxEvent : UnityEvent<int> { }
}
