// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Deterministic metrics proportional to the requested size (ENGINE.md §4.5); no glyph rendering.
    public class Font : Object
    {
        /// <summary>
        /// Gives synthetic glyph metrics from the character and size and keeps only the set of
        /// requested characters. The style argument never changes a result, unlike Unity, where
        /// bold or italic glyphs can measure differently.
        /// </summary>
        [NonSerialized] private readonly HashSet<char> _requested = new HashSet<char>();
        [NonSerialized] private Material _material;

        public Font()
        {
            fontSize = 16;
        }

        public Font(string name) : this()
        {
            this.name = name;
        }

        public int fontSize { get; private set; }

        public Material material
        {
            get
            {
                if (_material == null)
                {
                    _material = new Material();
                    _material.name = "Font Material";
                    _material.mainTexture = new Texture2D(64, 64);
                    _material.mainTexture.name = "Font Texture";
                }
                return _material;
            }
            set => _material = value;
        }

        public static Font CreateDynamicFontFromOSFont(string fontname, int size)
        {
            var font = new Font(fontname);
            font.fontSize = size > 0 ? size : 16;
            return font;
        }

        public bool HasCharacter(char c)
        {
            return c >= '\u0020';
        }

        public void RequestCharactersInTexture(string characters, int size)
        {
            RequestCharactersInTexture(characters, size, FontStyle.Normal);
        }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
            if (characters == null)
            {
                return;
            }
            foreach (char c in characters)
            {
                _requested.Add(c);
            }
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            return GetCharacterInfo(ch, out info, size, FontStyle.Normal);
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            if (size <= 0)
            {
                size = fontSize;
            }
            info = Metrics(ch, size, style);
            // Unlike Unity, which reports false for a character not yet requested into the font
            // texture, any character from space up counts as present here; only characters below
            // space depend on a request.
            return ch >= '\u0020' || _requested.Contains(ch);
        }

        internal static CharacterInfo Metrics(char ch, int size, FontStyle style)
        {
            var info = new CharacterInfo
            {
                uvBottomLeft = new Vector2(0f, 0f),
                uvTopLeft = new Vector2(0f, 1f),
                uvTopRight = new Vector2(1f, 1f),
                uvBottomRight = new Vector2(1f, 0f),
            };
            if (IsControl(ch))
            {
                return info;
            }
            int advance;
            if (ch >= '\u2E80')
            {
                advance = size;
            }
            else if (ch == ' ')
            {
                advance = Round(0.3m * size);
            }
            else
            {
                advance = Round(0.55m * size);
            }
            info.advance = advance;
            info.minX = 0;
            info.maxX = advance;
            if (ch == '_' || ch == '-')
            {
                int minY = ch == '_' ? -Round(0.15m * size) : Round(0.3m * size);
                info.minY = minY;
                info.maxY = minY + Math.Max(1, Round(0.08m * size));
            }
            else
            {
                info.minY = -Round(0.2m * size);
                info.maxY = Round(0.8m * size);
            }
            return info;
        }

        private static bool IsControl(char ch)
        {
            return ch < '\u0020' || (ch >= '\u007F' && ch < '\u00A0');
        }

        private static int Round(decimal v)
        {
            return (int)Math.Round(v, MidpointRounding.AwayFromZero);
        }
    }
}
