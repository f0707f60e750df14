using System.Collections.Generic;
using RichText.Core.Generator;
using RichText.Core.Metadata;
using RichText.Core.Tags;
using UnityEngine;

namespace RichText.Core.Marker
{
    /// <summary>
    /// Tag marker.
    /// </summary>
    public interface ITagMarker
    {
        /// <summary>
        /// The text.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Gets the default character.
        /// </summary>
        /// <value>The default character.</value>
        Character DefCharacter { get; }

        /// <summary>
        /// Gets or sets the characters.
        /// </summary>
        /// <value>The characters.</value>
        IList<Character> Characters { get; set; }

        /// <summary>
        /// Add the specified marker.
        /// </summary>
        /// <param name="marker">Marker.</param>
        void Add(IMarker marker);

        /// <summary>
        /// Remove the specified marker.
        /// </summary>
        /// <param name="marker">Marker.</param>
        void Remove(IMarker marker);

        /// <summary>
        /// Gets the marker.
        /// </summary>
        /// <returns>The marker.</returns>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        T GetMarker<T>() where T : IMarker, new();

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>The all.</returns>
        List<IMarker> GetAll();

        /// <summary>
        /// Gets the length.
        /// </summary>
        /// <value>The length.</value>
        int Length { get; }

        #region stringModify

        /// <summary>
        /// Insert the specified startIndex and value.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="value">Value.</param>
        string Insert(int startIndex, string value);

        /// <summary>
        /// Remove the specified startIndex and count.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Count.</param>
        string Remove(int startIndex, int count);

        #endregion

        /// <summary>
        /// Substring follows string.Substring: it takes a length, not an end index.
        /// </summary>
        string Substring(int startIndex, int length);

        string Substring(int startIndex);

    }
}
