using System;
using UnityEngine;
using UnityEngine.Events;

namespace MeldeLor.UI
{
    /// <summary>
    /// A state colour and the state it belongs to.
    /// </summary>
    [Serializable]
    public class ColorChangeEvent : UnityEvent<Color, TranstionStaus>
    {
    }
}
