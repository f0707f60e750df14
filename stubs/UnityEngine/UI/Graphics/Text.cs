// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// Measures with the font's glyph metrics at fontSize (null font = builtin Arial): preferred width
    /// = advances of the longest line, preferred height = line count × fontSize. Mesh: one quad per
    /// visible glyph, lines of height fontSize placed by alignment.
    /// </summary>
    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] private string _text = "";
        [SerializeField] private Font _font;
        [SerializeField] private int _fontSize = 14;
        [SerializeField] private FontStyle _fontStyle = FontStyle.Normal;
        [SerializeField] private TextAnchor _alignment = TextAnchor.UpperLeft;
        [SerializeField] private VerticalWrapMode _verticalOverflow = VerticalWrapMode.Truncate;
        [SerializeField] private bool _resizeTextForBestFit;

        protected Text()
        {
            useLegacyMeshGeneration = false;
        }

        public virtual string text
        {
            get { return _text; }
            set
            {
                if (value == null) value = "";
                if (_text == value) return;
                _text = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public Font font
        {
            get { return _font; }
            set
            {
                if (ReferenceEquals(_font, value)) return;
                _font = value;
                SetAllDirty();
            }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize == value) return;
                _fontSize = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public FontStyle fontStyle
        {
            get { return _fontStyle; }
            set
            {
                if (_fontStyle == value) return;
                _fontStyle = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public TextAnchor alignment
        {
            get { return _alignment; }
            set
            {
                if (_alignment == value) return;
                _alignment = value;
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// Stored only, since measuring and the mesh never read it; in Unity, Truncate drops lines
        /// that do not fit the rect's height and Overflow keeps them.
        /// </summary>
        public VerticalWrapMode verticalOverflow
        {
            get { return _verticalOverflow; }
            set
            {
                if (_verticalOverflow == value) return;
                _verticalOverflow = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        /// <summary>
        /// Stored only, since measuring and the mesh never read it; Unity lets its text generator
        /// pick a font size between resizeTextMinSize and resizeTextMaxSize that fits the rect.
        /// </summary>
        public bool resizeTextForBestFit
        {
            get { return _resizeTextForBestFit; }
            set
            {
                if (_resizeTextForBestFit == value) return;
                _resizeTextForBestFit = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public static Vector2 GetTextAnchorPivot(TextAnchor anchor)
        {
            int i = (int)anchor;
            return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
        }

        public virtual float minWidth
        {
            get { return 0f; }
        }

        public virtual float preferredWidth
        {
            get
            {
                var measureFont = MeasureFont();
                float width = 0f;
                foreach (var line in Lines())
                {
                    width = Mathf.Max(width, LineWidth(measureFont, line));
                }
                return width;
            }
        }

        public virtual float flexibleWidth
        {
            get { return 0f; }
        }

        public virtual float minHeight
        {
            get { return 0f; }
        }

        public virtual float preferredHeight
        {
            get { return Lines().Length * (float)_fontSize; }
        }

        public virtual float flexibleHeight
        {
            get { return 0f; }
        }

        public virtual int layoutPriority
        {
            get { return 0; }
        }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
            var measureFont = MeasureFont();
            if (measureFont == null) return;
            var lines = Lines();
            Rect r = GetPixelAdjustedRect();
            Vector2 pivot = GetTextAnchorPivot(_alignment);
            float blockHeight = lines.Length * (float)_fontSize;
            float top = r.yMin + blockHeight + (r.height - blockHeight) * pivot.y;
            Color32 c = color;
            for (int i = 0; i < lines.Length; i++)
            {
                float x = r.xMin + (r.width - LineWidth(measureFont, lines[i])) * pivot.x;
                float baseline = top - (i + 0.8f) * _fontSize;
                foreach (char ch in lines[i])
                {
                    if (!measureFont.GetCharacterInfo(ch, out CharacterInfo info, _fontSize)) continue;
                    if (!char.IsWhiteSpace(ch) && info.maxX > info.minX)
                    {
                        int start = toFill.currentVertCount;
                        toFill.AddVert(new Vector3(x + info.minX, baseline + info.minY, 0f), c, info.uvBottomLeft);
                        toFill.AddVert(new Vector3(x + info.minX, baseline + info.maxY, 0f), c, info.uvTopLeft);
                        toFill.AddVert(new Vector3(x + info.maxX, baseline + info.maxY, 0f), c, info.uvTopRight);
                        toFill.AddVert(new Vector3(x + info.maxX, baseline + info.minY, 0f), c, info.uvBottomRight);
                        toFill.AddTriangle(start, start + 1, start + 2);
                        toFill.AddTriangle(start + 2, start + 3, start);
                    }
                    x += info.advance;
                }
            }
        }

        private string[] Lines()
        {
            // Lines break only at '\n'; this stub does no word wrapping, parses no rich-text tags
            // and has no line spacing, all of which Unity's Text applies through its text
            // generator.
            return _text.Split('\n');
        }

        private Font MeasureFont()
        {
            // A null font falls back to builtin Arial in this stub; Unity's Text builds no mesh
            // while its font is null.
            var measureFont = _font != null ? _font : Resources.GetBuiltinResource<Font>("Arial.ttf");
            if (measureFont != null) measureFont.RequestCharactersInTexture(_text, _fontSize);
            return measureFont;
        }

        private float LineWidth(Font measureFont, string line)
        {
            if (measureFont == null) return 0f;
            float width = 0f;
            foreach (char ch in line)
            {
                if (measureFont.GetCharacterInfo(ch, out CharacterInfo info, _fontSize)) width += info.advance;
            }
            return width;
        }
    }
}
