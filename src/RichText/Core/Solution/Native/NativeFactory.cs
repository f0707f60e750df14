/*
 * Wires up the native rich-text stack: a font manager, a tag parser with one matcher per supported
 * tag, a tag marker with the matching markers, and one rendering pipeline per layout mode. The
 * font manager and tag parser are static and built once on first use, so every factory instance
 * shares them, while each pipeline is cached per factory instance. GetTagParser calls
 * GetFontManager before building the font matcher, so the font names it validates against are
 * already loaded. CreateTextPopulator chains these to hand a populator the shared manager and
 * parser.
 */
#region Using

using System;
using RichText.Common;
using RichText.Core.Config;
using RichText.Core.Fnt;
using RichText.Core.Generator;
using RichText.Core.Marker;
using RichText.Core.Rendering;
using RichText.Core.Solution.Native.Background;
using RichText.Core.Solution.Native.Strike;
using RichText.Core.Solution.Native.Underline;
using RichText.Core.Tags;
using RichText.Core.Tags.BgColorTag;
using RichText.Core.Tags.BoldTag;
using RichText.Core.Tags.FontColorTag;
using RichText.Core.Tags.FontNameTag;
using RichText.Core.Tags.FontSizeTag;
using RichText.Core.Tags.HyperlinkTag;
using RichText.Core.Tags.ItalicTag;
using RichText.Core.Tags.OutlineTag;
using RichText.Core.Tags.PinyinTag;
using RichText.Core.Tags.PlaceHolderTag;
using RichText.Core.Tags.StrikeTag;
using RichText.Core.Tags.SubTag;
using RichText.Core.Tags.SupTag;
using RichText.Core.Tags.UnderlineTag;

#endregion

namespace RichText.Core.Solution.Native {
    public class NativeFactory : IRichTextFactory, IRplGetter {
        /// <summary>
        /// Shared by all instances and filled only once, so config fonts are read on the first call
        /// and not again.
        /// </summary>
        private static FontManager _fontManager;
        private static ITagParser _tagParser;

        #region IRichTextFactory Members

        /// <summary>
        /// Built lazily by GetRpl, one per mode, and reused on later calls to the same factory
        /// instance.
        /// </summary>
        private RenderingPipeline _chinaRpl;
        private RenderingPipeline _chinaTaiwanRpl;

        public IFontManager CreateFontManager() {
            return GetFontManager();
        }

        public static IFontManager GetFontManager() {
            if (_fontManager != null) return _fontManager;
            // The manager comes from Singleton<FontManager>, so it is the same object other code
            // gets from that singleton.
            _fontManager = Singleton<FontManager>.Instance;
            _fontManager.AddFonts(RichTextConfig.Instance.FontItems);

            //添加Arial字体
            var font = new NativeFont("Arial", new BuiltinFontLoader("Arial.ttf"));
            // Arial is registered under font.Name after the configured fonts and is loaded through
            // BuiltinFontLoader.
            _fontManager.Add(font.Name, font);
            return _fontManager;
        }

        /// <summary>
        ///   添加标签分析器
        /// </summary>
        public static ITagParser GetTagParser() {
            if (_tagParser != null) return _tagParser;
            _tagParser = new TagParser();

            IFontManager fontManager = GetFontManager();

            // Font tags are accepted only when the manager already holds the named font, checked
            // through ContainKey.
            var fontMatcher = new FontMatcher {
                FontValidator = fontManager.ContainKey
            };

            _tagParser.Add(fontMatcher);
            _tagParser.Add(new FontSizeMatcher());
            _tagParser.Add(new FontColorMatcher());
            _tagParser.Add( new BoldMatcher() );
            _tagParser.Add(new ItalicMatcher());
            _tagParser.Add(new SubMatcher());
            _tagParser.Add(new SupMatcher());
            _tagParser.Add(new StrikeMatcher());
            _tagParser.Add(new UnderlineMatcher());
            _tagParser.Add(new BgColorMatcher());
            _tagParser.Add(new HyperlinkMatcher());
            _tagParser.Add(new PinyinMatcher());
            _tagParser.Add(new OutlineMatcher());
            _tagParser.Add(new PlaceholderMatcher());
            return _tagParser;
        }

        /// <summary>
        /// Each mode gets a background, outline, character, strike and underline renderer, added in
        /// that sequence. The mode-specific renderers also check settings.TpcMode themselves, so
        /// they emit nothing if the settings disagree with the pipeline they sit in.
        /// </summary>
        public IRenderingPipeline GetRpl(TpcMode mode) {
            switch (mode) {
                case TpcMode.China:
                    if (_chinaRpl != null) return _chinaRpl;
                    _chinaRpl = new RenderingPipeline();
                    _chinaRpl.Add(new ChinaBgRenderer());
                    _chinaRpl.Add(new OutlineRenderer());
                    _chinaRpl.Add(new CharRenderer());
                    _chinaRpl.Add(new ChinaStrikeRenderer());
                    _chinaRpl.Add(new ChinaUnderlineRenderer());
                    return _chinaRpl;
                case TpcMode.China_Taiwan:
                    if (_chinaTaiwanRpl != null) return _chinaTaiwanRpl;
                    _chinaTaiwanRpl = new RenderingPipeline();
                    _chinaTaiwanRpl.Add(new ChinaTaiwanBgRenderer());
                    _chinaTaiwanRpl.Add(new OutlineRenderer());
                    _chinaTaiwanRpl.Add(new CharRenderer());
                    _chinaTaiwanRpl.Add(new ChinaTaiwanStrikeRenderer());
                    _chinaTaiwanRpl.Add(new ChinaTaiwanUnderlineRenderer());
                    return _chinaTaiwanRpl;
                default:
                    // Any mode other than China and China_Taiwan has no pipeline and throws.
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
        }

        /// <summary>
        /// The font manager argument is ignored; the shared static parser is returned either way.
        /// </summary>
        public ITagParser CreateTagCenter(IFontManager fntManager) {
            return GetTagParser();
        }

        /// <summary>
        /// Unlike the parser, a new marker is built on every call. It is bound to the given parser
        /// and markable object and gets one marker per tag type.
        /// </summary>
        public ITagMarker CreateTagMarker(ITagParser tagParser, ITagMarkerble markerble) {
            ITagMarker tagMarker = new TagMarker(tagParser, markerble);
            tagMarker.Add(new BgColorMarker());
            tagMarker.Add(new BoldMarker());
            tagMarker.Add(new FontColorMarker());
            tagMarker.Add( new FontMarker() );
            tagMarker.Add(new FontSizeMarker());
            tagMarker.Add(new HyperlinkMarker());
            tagMarker.Add(new ItalicMarker());
            tagMarker.Add(new PinyinMarker());
            tagMarker.Add(new StrikeMarker());
            tagMarker.Add(new SubMarker());
            tagMarker.Add(new SupMarker());
            tagMarker.Add(new UnderlineMarker());
            tagMarker.Add(new OutlineMarker());
            tagMarker.Add(new PlaceholderMarker());
            return tagMarker;
        }

        public TextPopulator CreateTextPopulator() {
            // Both calls return the shared static instances, so every populator from any factory
            // uses the same font manager and parser.
            IFontManager fntManager = CreateFontManager();
            ITagParser tagCenter = CreateTagCenter(fntManager);
            return new TextPopulator(fntManager, tagCenter);
        }

        #endregion
    }
}
