using RichText.Core.Marker;
using RichText.Core.Generator;

namespace RichText.Core.Tags
{
    /// <summary>
    /// Marker.
    /// </summary>
    public interface IMarker
    {
        /// <summary>
        /// Gets the tag marker.
        /// </summary>
        /// <value>The tag marker.</value>
        ITagMarker TagMarker { get; }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <returns>The tag.</returns>
        /// <param name="preC">Pre c.</param>
        /// <param name="c">C.</param>
        /// <param name="defC">Def c.</param>
        string GetTag(ref Character preC, ref Character c, ref Character defC);

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <returns>The tag.</returns>
        /// <param name="preC">Pre c.</param>
        /// <param name="c">C.</param>
        /// <param name="defC">Def c.</param>
        string GetUnTag(ref Character preC, ref Character c, ref Character defC);
    }
}
