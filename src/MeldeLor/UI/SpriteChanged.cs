/*
 * A UnityEvent whose listeners each receive a string and a Sprite.
 */
using UnityEngine;
using UnityEngine.Events;

namespace MeldeLor.UI
{
    public class SpriteChanged : UnityEvent<string , Sprite> { }
}
