/*
 * Adds measurement to the base population pass. Each metadata gets its Font from the font manager,
 * and each character gets a rect size and a baseline. Once every character exists, a final pass
 * gives each underlined run a common size. Placeholder characters take their size from
 * VirtualCharsNotify, multiplied by ScaleFactor, instead of from the font.
 */
namespace RichText.Core.Generator
{
    using System;
    using UnityEngine;
    using global::RichText.Core.Fnt;
    using global::RichText.Core.Metadata;
    using global::RichText.Core.Tags;


    internal class CharacterPopulator : ElementPopulator
    {
        private readonly IFontManager _fontManager;

        public IVirtualCharsNotify VirtualCharsNotify { get; set; }

        public float ScaleFactor { get; set; } = 1f;

        public CharacterPopulator(IFontManager fontManager, ITagParser tagParser)
            : base(tagParser)
        {
            if (fontManager == null) throw new ArgumentNullException("fontManager");

            _fontManager = fontManager;
        }

        protected override void PopulateAllChars(string text)
        {
            // Start opens the pass, so the notifier sees every placeholder size request after it;
            // TextPopulator sends End once the rects are reported.
            VirtualCharsNotify?.Start();
            base.PopulateAllChars(text);
            UpdateAppendInfo();
        }

        protected override void OnPopulatedMetadata(IMeta metadata)
        {
            base.OnPopulatedMetadata(metadata);

            // The font is resolved once per metadata rather than once per character;
            // Character.Font reads it back through Meta.
            var font = _fontManager.Get(metadata.FontName);
            metadata.Font = font;
        }

        protected override void OnPopulatedChar(ref Character character)
        {
            base.OnPopulatedChar(ref character);

            // Control characters, including the '\0' used for DefCharacter and the terminal
            // character, take no space.
            if (character.Ch < ' ')
            {
                character.RectExtents = new Rect(Vector3.zero, new Vector2(0, 0));
            }
            else
            {
                var size = Vector2.zero;

                // Without a notifier a placeholder keeps a zero size and occupies no room.
                if (character.Placeholder.Valid)
                {
                    if (VirtualCharsNotify != null)
                    {
                        size = VirtualCharsNotify.GetCharSize(character.Placeholder.Data);
                        size *= ScaleFactor;
                    }

                    character.RectExtents = new Rect(Vector3.zero, size);
                }
                else
                {
                    size = character.GetCharSize();
                    character.RectExtents = new Rect(Vector3.zero, size);
                }
            }

            // The baseline is computed for every character, zero-sized ones included, from the
            // font and size of its own metadata.
            character.Baseline = character.Font.GetBaseline(character.Size);
        }

        private void UpdateAppendInfo()
        {
            UpdateUnderlineAdditionInfo();
        }

        /// <summary>
        /// Gives each run of consecutive underlined characters the largest Size in that run: sizes
        /// 20, 30 and 24 underlined, followed by a plain character, all get UnderlineSize 30.
        /// </summary>
        private void UpdateUnderlineAdditionInfo()
        {
            int biggestFontSize = -1;
            int startIdx = -1;

            for(int i = 0; i < Characters.Count; i++)
            {
                var c = Characters[i];
                if(c.Underline)
                {
                    if(startIdx == -1)
                    {
                        startIdx = i;
                        biggestFontSize = c.Size;
                    }
                    else
                        biggestFontSize = Mathf.Max(biggestFontSize, c.Size);
                }
                else
                {
                    if(startIdx == -1)
                        continue;

                    for(int j=startIdx;j<i;j++)
                    {
                        var cj = Characters[j];
                        cj.UnderlineSize = biggestFontSize;
                        // Character is a struct, so the edited copy has to be stored back into the
                        // list.
                        Characters[j] = cj;
                    }

                    startIdx = -1;
                }
            }

            // A run still open here extends through the terminal character, which carries the
            // metadata left in force after the last tag.
            if(startIdx == -1)
                return;

            for(int j=startIdx;j<Characters.Count;j++)
            {
                var cj = Characters[j];
                cj.UnderlineSize = biggestFontSize;
                Characters[j] = cj;
            }

        }


    }
}
