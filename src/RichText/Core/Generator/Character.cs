/*
 * Holds one character's state: its position in the source text and in the character list, its
 * measured rects, and an IMeta that carries all styling. Every style property reads straight from
 * Meta. Each setter returns early when the value already compares equal, and otherwise goes
 * through ModifyMeta, which asks MetaManager for the IMeta to keep. Because Character is a struct,
 * a setter only changes the copy it runs on, so an element taken from a list must be stored back,
 * as the underline pass in CharacterPopulator does.
 */
namespace RichText.Core.Generator
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using UnityEngine;

    using global::RichText.Common;
    using global::RichText.Core.Fnt;
    using global::RichText.Core.Metadata;

    public struct Character
    {
        /// <summary>
        /// Position in the source string, counting tag text; ElementPopulator uses -1 for
        /// DefCharacter and the text length for the terminal character.
        /// </summary>
        public int Idx { get; set; }

        /// <summary>
        /// Position in the populated Characters list, which skips tag text, so RawIdx falls behind
        /// Idx once a tag has been consumed.
        /// </summary>
        public int RawIdx { get; set; }

        public char Ch { get; set; }

        public float Baseline { get; set; }

        /// <summary>
        /// Largest Size in the run of consecutive underlined characters this one belongs to; set
        /// only by CharacterPopulator's underline pass, after every character exists, and left at 0
        /// outside such runs.
        /// </summary>
        public int UnderlineSize { get; set; }

        public IMeta Meta { get; set; }

        public IMetaManager MetaManager { get; set; }

        /// <summary>
        /// These are plain fields, so code holding a ref can assign them directly. LineRectExtents
        /// bounds the spacing edges in CharacterExtension, and its yMin or xMin decides there
        /// whether two characters share a line or a column.
        /// </summary>
        public Rect RectExtents;
        public Rect LineRectExtents;

	/// <summary>
	/// Meta.Font is filled when CharacterPopulator populates metadata; with a null Meta this and
	/// every other getter throws.
	/// </summary>
	public IFont Font
	{
		get
		{
			return Meta.Font;
		}
	}

	public string FontName
        {
            get
            {
                return Meta.FontName;
            }
            set
            {
                if (SetPropertyUtility.Equals(Meta.FontName, value))
                    return;

                ModifyMeta((meta) =>
                    {
                        meta.FontName = value;
                    });
            }
        }

	public int Size
	{
		get
		{
			return Meta.Size;
		}
		set
		{
			if (SetPropertyUtility.Equals(Meta.Size, value))
				return;

			ModifyMeta((metadata) => metadata.Size = value);
		}
	}

	public Color Col
	{
		get
		{
			return Meta.Col;
		}
		set
		{
			if (SetPropertyUtility.Equals(Meta.Col, value))
				return;

			ModifyMeta((metadata) => metadata.Col = value);
		}
	}

        public bool Bold
        {
            get
            {
                return Meta.Bold;
            }
            set
            {
                if (SetPropertyUtility.Equals(Meta.Bold, value))
                    return;

                ModifyMeta((metadata) => metadata.Bold = value);
            }
        }

        public bool Italic
        {
            get
            {
                return Meta.Italic;
            }
            set
            {
                if (SetPropertyUtility.Equals(Meta.Italic, value))
                    return;

                ModifyMeta((metadata) => metadata.Italic = value);
            }
        }

        public bool Sub
        {
            get
            {
                return Meta.Sub;
            }
            set
            {
                if (SetPropertyUtility.Equals(Meta.Sub, value))
                    return;

                ModifyMeta((metadata) => metadata.Sub = value);
            }
        }

        public bool Sup
        {
            get
            {
                return Meta.Sup;
            }
            set
            {
                if (SetPropertyUtility.Equals(Meta.Sup, value))
                    return;

                ModifyMeta((metadata) => metadata.Sup = value);
            }
        }
              
	public Color BgColor
	{
		get
		{
			return Meta.BgColor;
		}
		set
		{
			if (SetPropertyUtility.Equals(Meta.BgColor, value))
				return;

			ModifyMeta((metadata) => metadata.BgColor = value);
		}
	}

	public bool Strike
	{
		get
		{
			return Meta.Strike;
		}
		set
		{
			if (SetPropertyUtility.Equals(Meta.Strike, value))
				return;

			ModifyMeta((metadata) => metadata.Strike = value);
		}
	}

        public bool Underline
        {
            get
            {
                return Meta.Underline;
            }
            set
            {
                if (SetPropertyUtility.Equals(Meta.Underline, value))
                    return;

                ModifyMeta((metadata) => metadata.Underline = value);
            }
        }

	public string Hyperlink
	{
		get
		{
			return Meta.Hyperlink;
		}
		set
		{
			if (SetPropertyUtility.Equals(Meta.Hyperlink, value))
				return;

			ModifyMeta((metadata) => metadata.Hyperlink = value);
		}
	}

        public bool Pinyin
        {
            get
            {
                return Meta.Pinyin;
            }
            set
            {
                if (SetPropertyUtility.Equals(Meta.Pinyin, value))
                    return;

                ModifyMeta((metadata) => metadata.Pinyin = value);
            }
        }

        public Tags.OutlineTag.Outline Outline
        {
            get
            {
                return Meta.Outline;
            }
            set
            {
                if (SetPropertyUtility.Equals(Meta.Outline, value))
                    return;

                ModifyMeta((metadata) => metadata.Outline = value);
            }
        }

        public Tags.PlaceHolderTag.Placeholder Placeholder
        {
            get
            {
                return Meta.Placeholder;
            }
            set
            {
                if (SetPropertyUtility.Equals(Meta.Placeholder, value))
                    return;

                ModifyMeta((metadata) => metadata.Placeholder = value);
            }
        }

        /// <summary>
        /// Applies one change without editing the current IMeta: the scratch Meta.SharedMeta is
        /// passed to the current Meta's Get, the modify action edits it, and MetaManager.Get
        /// returns the IMeta to store. A null modify still goes through MetaManager with the
        /// unedited scratch object.
        /// </summary>
        private void ModifyMeta(Action<IMeta> modify)
        {
            var newMeta = Metadata.Meta.SharedMeta;
            Meta.Get(newMeta);

            if (modify != null)
                modify(newMeta);

            // MetaManager must be set, as ElementPopulator does in CreateCharacter for
            // DefCharacter and every listed character.
            Meta = MetaManager.Get(newMeta);
        }
    }
}
