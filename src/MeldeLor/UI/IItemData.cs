/*
 * Declares one list item's cloneable data: a name, a Vector2 index, an icon, text, alignment, and
 * background and text colours.
 */
using System;
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IItemData : ICloneable
    {
        string Name { get; set; }

        Vector2 Index { get; set; }

        Sprite Icon { get; set; }

        string Text { get; set; }

        TextAnchor Align { get; set; }

        Color BackgroundColor { get; set; }

        Color TextColor { get; set; }
    }
}
