/*
 * A UI Graphic that draws styled text. Each serialized setting sits behind a property whose
 * setter, through SetProperty, marks the vertices dirty only when the value changes, and a rebuild
 * then runs OnPopulateMesh. There the settings are packed from the fields and the rect size, and
 * the tag parser is given this text's font, size and colour. The populator then lays the text out,
 * and its vertex batches are scaled back and added as quads. All instances share one static
 * NativeFactory.
 */
using RichText.Core.Fnt;
using RichText.Core.Generator;
using RichText.Core.Marker;
using RichText.Core.Metadata;
using RichText.Core.Solution.Native;
using RichText.Core.Tags.FontNameTag;
using UnityEngine;
using UnityEngine.UI;

namespace RichText.Core
{
    /// <summary>
    /// The rich-text Graphic. On a rebuild its populator lays out Text in the rect and the vertex
    /// batches become the mesh. Font, Size and color are the style of untagged chars.
    /// </summary>
    public class RichText : MaskableGraphic, IRichText, ITagMarkerble
    {
        /// <summary>
        /// One factory for every instance, while the populators below are created per instance.
        /// </summary>
        private static readonly NativeFactory Factory = new NativeFactory();

        [SerializeField] private TpcMode _tpcMode = TpcMode.China;
        [SerializeField] private string _text = string.Empty;
        [SerializeField] private string _font = FontMatcher.Arial;
        [SerializeField] private int _size = 14;
        [SerializeField] private TextAnchor _alignment = TextAnchor.UpperLeft;
        [SerializeField] private HorizontalWrapMode _horizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] private VerticalWrapMode _verticalOverflow = VerticalWrapMode.Truncate;
        [SerializeField] private float _charSpacing;
        [SerializeField] private float _lineSpacing = 1f;
        [SerializeField] private FontStyle _fontStyle = FontStyle.Normal;
        [SerializeField] private bool _supportRichText = true;
        [SerializeField] private bool _clip;
        [SerializeField] private Vector2 _contentOffset;

        private TextPopulator _textPopulator;
        private TextPopulator _textPopulatorForLayout;
        private ITagMarker _tagMarker;
        private IVirtualCharsNotify _virtualCharsNotify;
        private readonly UIVertex[] _tempVerts = new UIVertex[4];

        protected RichText()
        {
            // Untagged chars take the tag parser's default colour, black.
            color = Color.black;
        }

        public TpcMode TpcMode
        {
            get { return _tpcMode; }
            set { SetProperty(ref _tpcMode, value); }
        }

        public string Text
        {
            get { return _text; }
            // A null assignment is stored as empty, so setting null after empty counts as no
            // change.
            set { SetProperty(ref _text, value ?? string.Empty); }
        }

        /// <summary>
        /// A name registered in the font manager.
        /// </summary>
        public string Font
        {
            get { return _font; }
            set { SetProperty(ref _font, value); }
        }

        public int Size
        {
            get { return _size; }
            set { SetProperty(ref _size, value); }
        }

        public TextAnchor Alignment
        {
            get { return _alignment; }
            set { SetProperty(ref _alignment, value); }
        }

        public HorizontalWrapMode HorizontalOverflow
        {
            get { return _horizontalOverflow; }
            set { SetProperty(ref _horizontalOverflow, value); }
        }

        public VerticalWrapMode VerticalOverflow
        {
            get { return _verticalOverflow; }
            set { SetProperty(ref _verticalOverflow, value); }
        }

        public float CharSpacing
        {
            get { return _charSpacing; }
            set { SetProperty(ref _charSpacing, value); }
        }

        public float LineSpacing
        {
            get { return _lineSpacing; }
            set { SetProperty(ref _lineSpacing, value); }
        }

        public FontStyle FntStyle
        {
            // Alias of FontStyle; both read and write _fontStyle.
            get { return FontStyle; }
            set { FontStyle = value; }
        }

        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set { SetProperty(ref _fontStyle, value); }
        }

        public string[] AllFonts => FontManager.GetAllFont();

        public bool SupportRichText
        {
            get { return _supportRichText; }
            set { SetProperty(ref _supportRichText, value); }
        }

        public bool Clip
        {
            get { return _clip; }
            set { SetProperty(ref _clip, value); }
        }

        public Vector2 ContentOffset
        {
            get { return _contentOffset; }
            set { SetProperty(ref _contentOffset, value); }
        }

        /// <summary>
        /// The canvas's scale factor, 1 without a canvas.
        /// </summary>
        public float PixelsPerUnit
        {
            get
            {
                var localCanvas = canvas;
                // With no canvas, the fallback is 1, so the units are not scaled.
                return localCanvas == null ? 1f : localCanvas.scaleFactor;
            }
        }

        /// <summary>
        /// Made on first use and kept; OnPopulateMesh lays out on this one and reads its Verts.
        /// </summary>
        public TextPopulator CachedTextPopulator => _textPopulator ?? (_textPopulator = Factory.CreateTextPopulator());

        /// <summary>
        /// Separate from the populator above, so a layout pass on it leaves that populator's Verts
        /// untouched.
        /// </summary>
        public TextPopulator CachedTextPopulatorForLayout =>
            _textPopulatorForLayout ?? (_textPopulatorForLayout = Factory.CreateTextPopulator());

        public IFontManager FontManager => Factory.CreateFontManager();

        /// <summary>
        /// The tag parser is shared by every text, so this text's defaults are handed to it before
        /// the marker is used.
        /// </summary>
        public ITagMarker TagMarker
        {
            get
            {
                // Created once per text with this text as owner, while the defaults are still
                // pushed on every get.
                if (_tagMarker == null)
                    _tagMarker = Factory.CreateTagMarker(Factory.CreateTagCenter(FontManager), this);
                UpdateTagDefValue();
                return _tagMarker;
            }
        }

        public IVirtualCharsNotify VirtualCharsNotify
        {
            get { return _virtualCharsNotify; }
            set
            {
                // The notifier bypasses SetProperty because it is passed in the settings. Any
                // assignment, even of the same object, therefore dirties the vertices.
                _virtualCharsNotify = value;
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// Gives the tag parser this text's font, size and colour as the style outside tags; the
        /// other defaults stay those of the matchers.
        /// </summary>
        private void UpdateTagDefValue()
        {
            var tagParser = Factory.CreateTagCenter(FontManager);
            var meta = new Meta();
            tagParser.Reset();
            tagParser.UpdateMeta(meta);
            // Font, size and colour are written after Reset and UpdateMeta, so they override
            // whatever those calls left in these three fields.
            meta.FontName = _font;
            meta.Size = _size;
            meta.Col = color;
            tagParser.UpdateTagDefValue(meta);
        }

        /// <summary>
        /// Settings for a layout in extents, in unscaled units.
        /// </summary>
        public TextPopulatorSettings GetGenerationSettings(Vector2 extents)
        {
            // ScaleFactor comes from PixelsPerUnit, so a canvas scale of 2 doubles the units the
            // layout works in, and OnPopulateMesh divides it back out.
            return new TextPopulatorSettings
            {
                TpcMode = _tpcMode,
                HorizontalOverflow = _horizontalOverflow,
                VerticalOverflow = _verticalOverflow,
                Pivot = rectTransform.pivot,
                GenerationExtents = extents,
                CharSpacing = _charSpacing,
                LineSpacing = _lineSpacing,
                ScaleFactor = PixelsPerUnit,
                TextAnchor = _alignment,
                PopulateVertex = true,
                SupportRichText = _supportRichText,
                Clip = _clip,
                ContentOffset = _contentOffset,
                Size = _size,
                VirtualCharsNotify = _virtualCharsNotify
            };
        }

        /// <summary>
        /// Each batch holds 4 verts per quad, in scaled units; the mesh takes them back to
        /// canvas units.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            // Cleared first so that quads from the previous rebuild are not kept.
            toFill.Clear();
            var settings = GetGenerationSettings(rectTransform.rect.size);
            // Applied again right before Populate, since another text may have changed the shared
            // parser's defaults since this one last set them.
            UpdateTagDefValue();
            CachedTextPopulator.Populate(_text, ref settings);

            // Read after Populate, which takes the settings by ref. For example, a scale factor of
            // 2 gives 0.5, so a vert at x 40 lands at 20.
            var unitsPerPixel = 1 / settings.ScaleFactor;
            var verts = CachedTextPopulator.Verts;
            for (var i = 0; i < verts.Count; i++)
            {
                var vertexs = verts[i].Vertexs;
                for (var j = 0; j < vertexs.size; j++)
                {
                    // j & 3 is j mod 4: verts 0 to 3 fill slots 0 to 3, and vert 5 goes to slot 1.
                    // Each fourth vert completes a quad, and trailing verts short of four are not
                    // added.
                    var tempVertsIndex = j & 3;
                    _tempVerts[tempVertsIndex] = vertexs[j];
                    _tempVerts[tempVertsIndex].position *= unitsPerPixel;
                    if (tempVertsIndex == 3)
                        toFill.AddUIVertexQuad(_tempVerts);
                }
            }
        }

        private void SetProperty<T>(ref T field, T value)
        {
            // Equals compares values, boxing them for value types. An unchanged value skips the
            // dirty flag, so no rebuild follows.
            if (Equals(field, value)) return;
            field = value;
            // Marks the vertices dirty so the canvas calls OnPopulateMesh on its next rebuild.
            SetVerticesDirty();
        }
    }
}
