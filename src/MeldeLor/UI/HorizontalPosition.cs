/*
 * Serializable choice of Top or Bottom for a HorizontalPosition.
 */
using System;

namespace MeldeLor.UI
{
    [Serializable]
    public enum HorizontalPosition { Top, Bottom }
}
