/*
 * Turns a list of styled characters back into tagged markup and makes index-based edits on it.
 * Each edit reads Characters, which reparses Text into the generator's list. It then changes that
 * list in place and rebuilds a string with GetText, which asks every registered marker for opening
 * and closing tags around each character. Indices count characters of the parsed content, not of
 * the markup, and GetText requires the list to end in an entry whose Ch is 0. The edit methods
 * return the new markup and do not assign it to Text.
 */
using System;
using RichText.Core.Generator;
using RichText.Core.Tags;
using System.Collections.Generic;
using System.Text;

namespace RichText.Core.Marker {

    public class TagMarker : ITagMarker {
        /// <summary>
        /// Shared by every TagMarker and cleared at the start of each GetText call; the result is
        /// taken out with ToString before returning.
        /// </summary>
        private static readonly StringBuilder TextBuilder = new StringBuilder(4096);

        private readonly ITagMarkerble _markerble;
        /// <summary>
        /// Parses Text into Characters on demand; its DefCharacter is the style that the first
        /// opening tags and the last closing tags are computed against.
        /// </summary>
        private readonly ElementPopulator _characterGenerator;

        public string Text {
            get => _markerble.Text;
            set => _markerble.Text = value;
        }

        public Character DefCharacter => _characterGenerator.DefCharacter;

        /// <summary>
        /// Getting reparses Text each time and returns the generator's own list, so edits to it
        /// change what GetText sees until the next reparse; setting serializes the given list back
        /// into Text.
        /// </summary>
        public IList<Character> Characters {
            get {
                _characterGenerator.Populate(Text);
                return _characterGenerator.Characters;
            }
            set => Text = GetText(ref _characterGenerator.DefCharacter, value);
        }

        /// <summary>
        /// Count minus one leaves out the terminating entry, so text parsed into a, b, c plus
        /// terminator reports 3.
        /// </summary>
        public int Length {
            get {
                _characterGenerator.Populate(Text);
                return _characterGenerator.Characters.Count - 1;
            }
        }

        private readonly List<IMarker> _markers = new List<IMarker>(32);

        public TagMarker(ITagParser tagParser, ITagMarkerble markerble) {
            if (tagParser == null) throw new ArgumentNullException(nameof(tagParser));
            if (markerble == null) throw new ArgumentNullException(nameof(markerble));

            _markerble = markerble;

            _characterGenerator = new ElementPopulator(tagParser);
        }

        public void Add(IMarker marker) {
            // Duplicates are ignored; the cast requires every marker to derive from Tags.Marker,
            // whose back-reference lets it reach this instance.
            if (_markers.Contains(marker)) return;
            ((Tags.Marker)marker).TagMarker = this;
            _markers.Add(marker);
        }

        public void Remove(IMarker marker) {
            // Markers that are not registered are ignored; clearing the back-reference detaches
            // the marker.
            if (!_markers.Contains(marker)) return;
            ((Tags.Marker)marker).TagMarker = null;
            _markers.Remove(marker);
        }

        /// <summary>
        /// Returns the first registered marker of type T in registration order, or default(T) when
        /// none matches.
        /// </summary>
        public T GetMarker<T>() where T : IMarker, new() {
            for (int i = 0; i < _markers.Count; i++) {
                var m = _markers[i];
                if (m is T marker) return marker;
            }
            return default(T);
        }

        /// <summary>
        /// Returns the live list rather than a copy, so changes made by the caller affect tag
        /// output.
        /// </summary>
        public List<IMarker> GetAll() {
            return _markers;
        }

        public string Insert(int startIndex, string value) {
            //此处为了性能做了妥协,在外部必须规范频繁的字符串操作
            var chars = Characters;
            // startIndex may equal the terminator's index, which appends after the last real
            // character.
            if (startIndex < 0 || startIndex > chars.Count - 1) throw new ArgumentOutOfRangeException(nameof(startIndex));

            var defChar = DefCharacter;
            // Inserted characters copy the style of the nearest preceding entry whose Placeholder
            // is not valid; at index 0, or when only placeholders precede, DefCharacter is used.
            var beforeIndex = startIndex - 1;
            if (beforeIndex >= 0) {
                for (var startLocateIndex = beforeIndex; startLocateIndex >= 0; startLocateIndex--) {
                    var c = chars[startLocateIndex];
                    if (c.Placeholder.Valid) continue;
                    defChar = c;
                    break;
                }
            }

            // Walking value backwards and inserting each character at the same index keeps the
            // original order: inserting "ab" puts b at startIndex, then a before it.
            for (int i = value.Length - 1; i >= 0; i--) {
                var ch = value[i];
                defChar.Ch = ch;
                chars.Insert(startIndex, defChar);
            }

            return GetText(ref _characterGenerator.DefCharacter, chars);
        }

        public string Remove(int startIndex, int count) {
            //此处为了性能做了妥协,在外部必须规范频繁的字符串操作
            var chars = Characters;
            if (startIndex < 0 || startIndex > chars.Count - 1) throw new ArgumentOutOfRangeException(nameof(startIndex));
            // endIndex is the last index removed; for a, b, c plus terminator, Remove(1, 2) gives
            // endIndex 2 and leaves a plus terminator.
            var endIndex = startIndex + count - 1;
            if (endIndex < 0 || endIndex > chars.Count - 1) throw new ArgumentOutOfRangeException(nameof(endIndex));

            // Removing from the highest index down keeps the lower indices that are still to be
            // removed in place.
            for (int i = count - 1; i >= 0; i--) {
                var idx = startIndex + i;
                chars.RemoveAt(idx);
            }

            return GetText(ref _characterGenerator.DefCharacter, chars);
        }

        public string Substring(int startIndex, int length) {
            //此处为了性能做了妥协,在外部必须规范频繁的字符串操作
            var chars = Characters;
            if (startIndex < 0 || startIndex > chars.Count - 1) throw new ArgumentOutOfRangeException(nameof(startIndex));
            // A zero length returns early, before the end check, which would otherwise see
            // endIndex below startIndex.
            if (length == 0) return string.Empty;

            var endIndex = startIndex + length - 1;
            // The end must stay before the terminator at Count minus 2; for a, b, c plus
            // terminator, Substring(1, 2) gives endIndex 2 and copies b and c.
            if (endIndex < 0 || endIndex > chars.Count - 2) throw new ArgumentOutOfRangeException(nameof(endIndex));

            IList<Character> subChars = new List<Character>();
            for (int i = 0; i < length; i++) {
                var idx = startIndex + i;
                subChars.Add(chars[idx]);
            }

            // Appending the original terminator satisfies GetText's rule that the list ends in Ch
            // 0.
            subChars.Add(chars[chars.Count - 1]);

            return GetText(ref _characterGenerator.DefCharacter, subChars);
        }

        public string Substring(int startIndex) {
            //此处为了性能做了妥协,在外部必须规范频繁的字符串操作
            var chars = Characters;
            if (startIndex < 0 || startIndex > chars.Count - 1) throw new ArgumentOutOfRangeException(nameof(startIndex));

            IList<Character> subChars = new List<Character>();
            // Copying through the last entry carries the terminator along; a startIndex at the
            // terminator yields the empty string.
            for (int i = startIndex; i < chars.Count; i++) {
                subChars.Add(chars[i]);
            }

            return GetText(ref _characterGenerator.DefCharacter, subChars);
        }

        /// <summary>
        /// Precondition: a non-empty list whose last entry has Ch 0; that entry itself is never
        /// written.
        /// </summary>
        public string GetText(ref Character defaultChar, IList<Character> characters) {
            if (characters[characters.Count - 1].Ch != 0)
                throw new ArgumentException("要以0为结尾");

            TextBuilder.Length = 0;

            // Starting from defaultChar means the first character opens tags only where it differs
            // from the default.
            var preCharacter = defaultChar;

            for (int i = 0; i < characters.Count - 1; i++) {
                var currCharacter = characters[i];

                // Before each character except the first, markers close what changed since the
                // previous character; then they open what the current one needs.
                if (i != 0)
                    AppendUnTags(ref preCharacter, ref currCharacter, ref defaultChar, TextBuilder);
                AppendTags(ref preCharacter, ref currCharacter, ref defaultChar, TextBuilder);
                TextBuilder.Append(currCharacter.Ch);
                // After the last real character, everything still open is closed by comparing that
                // character against defaultChar.
                if (i == characters.Count - 2)
                    AppendUnTags(ref currCharacter, ref defaultChar, ref defaultChar, TextBuilder);
                preCharacter = currCharacter;
            }

            return TextBuilder.ToString();
        }

        /// <summary>
        /// Markers are asked for opening tags in registration order.
        /// </summary>
        private void AppendTags(ref Character preCharacter, ref Character character, ref Character defCharacter, StringBuilder sb) {
            var markers = GetAll();
            for (int i = 0, len = markers.Count; i < len; i++) {
                var tag = markers[i].GetTag(ref preCharacter, ref character, ref defCharacter);
                if (!string.IsNullOrEmpty(tag))
                    sb.Append(tag);
            }
        }

        /// <summary>
        /// Closing tags are asked for in reverse registration order, so the tags a character opened
        /// last are closed first.
        /// </summary>
        private void AppendUnTags(ref Character preCharacter, ref Character character, ref Character defCharacter, StringBuilder sb) {
            var markers = GetAll();
            for (int i = markers.Count - 1; i >= 0; i--) {
                var tag = markers[i].GetUnTag(ref preCharacter, ref character, ref defCharacter);
                if (!string.IsNullOrEmpty(tag))
                    sb.Append(tag);
            }
        }

    }
}
