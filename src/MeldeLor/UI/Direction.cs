/*
 * Marks the two-value Horizontal or Vertical direction as Serializable.
 */
using System;

namespace MeldeLor.UI
{
    [Serializable]
    public enum Direction { Horizontal, Vertical }
}
