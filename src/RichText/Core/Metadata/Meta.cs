/*
 * Holds one set of text style attributes together with the character index where that style
 * starts, and supports comparing and copying by style. Equality covers the style fields but leaves
 * out StartIdx and the Font object, comparing FontName instead. As a result, two runs that look
 * the same at different positions compare equal, which lets equal styles be shared or merged.
 */
using System;
using RichText.Core.Tags;
using UnityEngine;

namespace RichText.Core.Metadata {

    public class Meta : IMeta, ICloneable, IEquatable<Meta> {
        /// <summary>
        /// A single static, mutable instance shared by all users.
        /// </summary>
        public static Meta SharedMeta = new Meta();

        public int StartIdx { get; set; }

        public Fnt.IFont Font { get; set; }

        public string FontName { get; set; }

        public int Size { get; set; }

        public Color Col { get; set; }

        public bool Bold { get; set; }

        public bool Italic { get; set; }

        public bool Sub { get; set; }

        public bool Sup { get; set; }

        public Color BgColor { get; set; }

        public bool Strike { get; set; }

        public bool Underline { get; set; }

        public string Hyperlink { get; set; }

        public bool Pinyin { get; set; }

        public Tags.OutlineTag.Outline Outline { get; set; }

        public Tags.PlaceHolderTag.Placeholder Placeholder { get; set; }

        public Meta() { }

        public Meta(int startIdx) {
            StartIdx = startIdx;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: StartIdx and every field are copied, and
        /// reference-typed values such as Font are shared with the original.
        /// </summary>
        public object Clone() {
            return MemberwiseClone();
        }

        public bool Equals(Meta other) {
            if (other == null) return false;
            return string.Equals(FontName, other.FontName) &&
                   Size == other.Size &&
                   Col == other.Col &&
                   Bold == other.Bold &&
                   Italic == other.Italic &&
                   Sub == other.Sub &&
                   Sup == other.Sup &&
                   BgColor == other.BgColor &&
                   Strike == other.Strike &&
                   Underline == other.Underline &&
                   string.Equals(Hyperlink, other.Hyperlink) &&
                   Pinyin == other.Pinyin &&
                   Outline == other.Outline &&
                   Placeholder == other.Placeholder;
        }

        public override bool Equals(object obj) {
            if (obj == null) return false;
            // Requires exactly the same runtime type, so an instance of a subclass never equals a
            // plain Meta through this overload.
            if (obj.GetType() != GetType()) return false;
            return Equals((Meta)obj);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies every style attribute, including Font, onto the target but leaves its StartIdx
        /// unchanged.
        /// </summary>
        public void Get(IMeta meta) {
            meta.Font = Font;
            meta.FontName = FontName;
            meta.Size = Size;
            meta.Col = Col;
            meta.Bold = Bold;
            meta.Italic = Italic;
            meta.Sub = Sub;
            meta.Sup = Sup;
            meta.BgColor = BgColor;
            meta.Strike = Strike;
            meta.Underline = Underline;
            meta.Hyperlink = Hyperlink;
            meta.Pinyin = Pinyin;
            meta.Outline = Outline;
            meta.Placeholder = Placeholder;
        }

    }

}
