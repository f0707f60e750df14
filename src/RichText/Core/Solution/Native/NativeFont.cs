/*
 * Adapts a Unity Font, supplied by an IFontLoader, to IFont, and scales every requested pixel size
 * by ScaleFactor. Each glyph lookup first requests the characters into Unity's font texture at the
 * scaled size and then reads CharacterInfo. GetSize and GetBaseline are both built on that lookup.
 */
using RichText.Common;
using RichText.Core.Fnt;
using RichText.Core.Generator;
using UnityEngine;

namespace RichText.Core.Solution.Native {
    public class NativeFont : IFont {
        public NativeFont(string name, IFontLoader loader) {
            Name = name;
            Loader = loader;
        }

        #region IFont Members

        public string Name { get; private set; }

        public UnityEngine.Font UnityFont {
            get {
                return Loader.Fnt;
            }
        }

        public IFontLoader Loader { get; private set; }

        /// <summary>
        /// Applied on every call and never cached, so a change takes effect on the next lookup. The
        /// value 1 leaves sizes unchanged.
        /// </summary>
        public float ScaleFactor { get; set; } = 1f;

        /// <summary>
        /// Checks only whether the font has the character; size is not used.
        /// </summary>
        public bool HasCharacter(int ch, int size) {
            return UnityFont.HasCharacter((char)ch);
        }

        public void Prepare(string text, int size) {
            //由Native字体的前量存储机制，需要提前准备
            int sized = Mathf.RoundToInt(size * ScaleFactor);
            if (UnityFont != null) {
                UnityFont.RequestCharactersInTexture(text, sized);
            }
        }

        public void Prepare(char ch, int size) {
            Prepare(StringCache.Get(ch), size);
        }

        //NOTE: 缩放的任何地方都不能存储计算结果
        public Vector2 GetSize(char ch, int size) {
            CharacterInfo charInfo = GetCharInfo(ch, size);

            int width = charInfo.advance;
            // Width is the glyph's advance at the scaled size, while height is the unrounded
            // scaled size.
            float height = size * ScaleFactor;
            return new Vector2(width, height);
        }

        public float GetBaseline(int size) {
            CharacterInfo charInfo = GetCharInfo(')', size);

            //基础48%线的位置
            int minY = charInfo.minY;
            int maxY = charInfo.maxY;
            // Example with size 20, scale 1, minY -4 and maxY 14: baseline = -4 + 38 * 0.48 =
            // 14.24, then Round((20 - 14.24) / 2) = 3.
            float baseline = minY + (size * ScaleFactor - minY + maxY) * 0.48f;
            baseline = Mathf.Round((size * ScaleFactor - baseline) / 2f);
            return baseline;
        }


        public CharacterInfo GetCharInfo(char ch, int size) {
            // Prepare must run first so the glyph is in the texture at this size before
            // GetCharacterInfo is asked for it. A miss throws, and the message reports the
            // unscaled size.
            Prepare(ch, size);
            int sized = Mathf.RoundToInt(size * ScaleFactor);
            CharacterInfo charInfo;
            if (!UnityFont.GetCharacterInfo(ch, out charInfo, sized))
                throw new System.Collections.Generic.KeyNotFoundException("Char:" + ch + ",Size:" + size);

            return charInfo;
        }

        #endregion
    }

}
