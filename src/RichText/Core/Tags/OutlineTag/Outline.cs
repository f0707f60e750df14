/*
 * Holds an outline colour and border width and compares outlines by colour and by border within a
 * tolerance.
 */
using System;
using UnityEngine;

namespace RichText.Core.Tags.OutlineTag
{
    public struct Outline
    {
        public bool HasOutline
        {
            // Needs a nonzero alpha and a border above 0.01, so a border of exactly 0.01 means no
            // outline.
            get { return Color.a != 0 && Border > 0.01F; }
        }

        public Color Color { get; set; }

        public float Border { get; set; }

        # region Operator override

        public static bool operator !=(Outline lhs, Outline rhs)
        {
            return !(lhs == rhs);
        }

        public static bool operator ==(Outline lhs, Outline rhs)
        {
            if (lhs.Color != rhs.Color)
            {
                return false;
            }

            // Borders 0.000005 apart still count as equal.
            if (Math.Abs(lhs.Border - rhs.Border) > 1e-05F)
            {
                return false;
            }

            return true;
        }

        #endregion

        public override bool Equals(object obj)
        {
            var other = (Outline)obj;
            return this == other;
        }
    }
}
