using System;
using System.Collections.Generic;
using RichText.Core.Generator;
using RichText.Core.Marker;

namespace RichText.Core.Tags
{
    public delegate void RefCharAction(ref Character c);

    /// <summary>
    /// Base of the style markers: reads and edits the characters of its TagMarker over inclusive
    /// ranges and decides where a style's tags open and close.
    /// </summary>
    public abstract class Marker : IMarker
    {
        public ITagMarker TagMarker { get; set; }

        protected IList<Character> Characters => TagMarker.Characters;

        protected Character DefCharacter => TagMarker.DefCharacter;

        public abstract string GetTag(ref Character preC, ref Character c, ref Character defC);

        public abstract string GetUnTag(ref Character preC, ref Character c, ref Character defC);

        /// <summary>
        /// count includes the end character.
        /// </summary>
        protected void VerifyIndex(int startCharIdx, int endCharIdx, int count)
        {
            if (startCharIdx < 0) throw new ArgumentOutOfRangeException(nameof(startCharIdx));
            if (endCharIdx < startCharIdx || endCharIdx >= count) throw new ArgumentOutOfRangeException(nameof(endCharIdx));
        }

        /// <summary>
        /// Applies action to each character of the range, then writes the tagged text back.
        /// </summary>
        protected void SetData(int startCharIdx, int endCharIdx, RefCharAction action)
        {
            var chars = Characters;
            VerifyIndex(startCharIdx, endCharIdx, chars.Count);
            for (var i = startCharIdx; i <= endCharIdx; i++)
            {
                var c = chars[i];
                action(ref c);
                chars[i] = c;
            }
            TagMarker.Characters = chars;
        }

        /// <summary>
        /// A tag opens where the value changes to one other than the default.
        /// </summary>
        protected bool HasTag<T>(T pre, T cur, T def)
        {
            return !Equals(pre, cur) && !Equals(cur, def);
        }

        /// <summary>
        /// A tag closes where the value changes from one other than the default.
        /// </summary>
        protected bool HasUnTag<T>(T pre, T cur, T def)
        {
            return !Equals(pre, cur) && !Equals(pre, def);
        }
    }
}
