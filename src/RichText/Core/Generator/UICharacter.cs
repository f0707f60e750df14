/*
 * Declares per-character layout data: index, width and cursor position.
 */
using RichText.Core.Fnt;
using UnityEngine;

namespace RichText.Core.Generator
{
    public struct UICharacter
    {
        public int idx;
        public float charWidth;
        public Vector2 cursorPos;
    };

}
