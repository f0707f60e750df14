using UnityEngine;

namespace RichText.Core.Fnt
{
    /// <summary>
    /// Font loader.
    /// </summary>
    public interface IFontLoader
    {
        /// <summary>
        /// Gets the fnt.
        /// </summary>
        /// <value>The fnt.</value>
        Font Fnt { get; }
    }
}
