/*
 * Turns a string into a list of Character values. A tag matched by the tag parser is consumed and
 * only rebuilds the current metadata, while every other char becomes a Character sharing that
 * metadata. Subclasses hook in through OnPopulatedMetadata and OnPopulatedChar. A terminal '\0'
 * character is always appended, so Characters is never empty after Populate.
 */
namespace RichText.Core.Generator
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using global::RichText.Core.Metadata;
    using global::RichText.Core.Tags;

    internal class ElementPopulator
    {
	private readonly IMetaManager _metaManager = new MetaManager();

        public IList<Character> Characters { get; } = new List<Character>(32);

	/// <summary>
	/// Built from the metadata in force before any text, with both indices -1; it is not added to
	/// Characters.
	/// </summary>
	public Character DefCharacter;

	public bool SupportRichText { get; set; } = true;

        protected ITagParser TagParser;

        public ElementPopulator(ITagParser tagParser)
        {
            if (tagParser == null) throw new ArgumentNullException("tagParser");

            TagParser = tagParser;
        }

	/// <summary>
	/// Each pass starts from cleared characters and a reset parser, and the method always reports
	/// true.
	/// </summary>
	public bool Populate(string text)
	{
		_metaManager.Clear();
		Characters.Clear();

		TagParser.Reset();

		PopulateAllChars(text);
		
		return true;
	}

        protected virtual void PopulateAllChars(string text)
        {
            // Metadata must exist before the first character, since CreateCharacter stamps
            // _curMeta onto each one.
            PopulateMetadata();

            DefCharacter = CreateCharacter(-1, -1, '\0');

            if(!string.IsNullOrEmpty(text))
                PopulateCharacters(text);

            AppendEndChar(text);
        }

        protected virtual void OnPopulatedMetadata(IMeta metadata)
        {
        }

        protected virtual void OnPopulatedChar(ref Character character)
        {
        }

        private void PopulateCharacters(string text)
        {
            for (int i = 0; i < text.Length; ++i)
            {
                var ch = text[i];

                if (SupportRichText)
                {
                    // Match returns the length of a tag starting at i, or zero; a 5-char tag at i
                    // = 3 moves i to 7, and the loop's increment resumes at 8.
                    int additionalMatchLength = TagParser.Match(text, i);
                    if (additionalMatchLength > 0)
                    {
                        i = i + additionalMatchLength - 1;
                        // Metadata is rebuilt only after a tag, so a stretch of plain text shares
                        // one IMeta.
                        PopulateMetadata();
                        continue;
                    }
                }

                // Idx is the position in the text, RawIdx the position in the list.
                var newCharacter = CreateCharacter(i, Characters.Count, ch);
                Characters.Add(newCharacter);
            }
        }

        private void PopulateCharacter(ref Character character)
        {
            OnPopulatedChar(ref character);
        }

        private Character CreateCharacter(int idx, int rawIdx, char ch)
        {
            var character = new Character
                            {
                                Idx = idx,
                                RawIdx = rawIdx,
                                Ch = ch,
                                Meta = _curMeta,
				MetaManager = _metaManager
                            };

            PopulateCharacter(ref character);
            return character;
        }

        private IMeta _curMeta;

        private void PopulateMetadata()
        {
            var meta = Metadata.Meta.SharedMeta;
            TagParser.UpdateMeta(meta);

            _curMeta = _metaManager.Get(meta);

	    OnPopulatedMetadata(_curMeta);
        }

        private void AppendEndChar(string text)
        {
            // The metadata is rebuilt once more so the terminal character reflects tags at the
            // very end of the text.
            PopulateMetadata();
            var idx = (text != null) ? text.Length : 0;
            var rawIdx = Characters.Count;
            var c = CreateCharacter(idx, rawIdx, '\0');

            // The rect is forced to zero after the OnPopulatedChar hook, whatever a subclass
            // measured.
            c.RectExtents = new Rect(Vector2.zero, Vector2.zero);
            Characters.Add(c);
        }
    }
}
