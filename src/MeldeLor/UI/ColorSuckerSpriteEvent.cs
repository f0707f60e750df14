/*
 * Serializable UnityEvent carrying a Sprite, so sprite listeners can be set in the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace MeldeLor.UI
{
    [Serializable]
    public class ColorSuckerSpriteEvent : UnityEvent<Sprite> { }
}
