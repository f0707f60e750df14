/*
 * Per-call options for TextPopulator.Populate, passed by ref through every step of the pass.
 */
namespace RichText.Core.Generator
{
    using UnityEngine;
    using global::RichText.Core.Fnt;
    using global::RichText.Core.Rendering;

    public struct TextPopulatorSettings
    {
        public TpcMode TpcMode;
        public HorizontalWrapMode HorizontalOverflow;
        public VerticalWrapMode VerticalOverflow;
        public Vector2 Pivot;
        public Vector2 GenerationExtents;
        public float CharSpacing;
        public float LineSpacing;
        /// <summary>
        /// CharSpacing, LineSpacing and GenerationExtents are multiplied by this into scaled units,
        /// placeholder rects are divided by it, and the hit-test methods scale by it too.
        /// </summary>
        public float ScaleFactor;
        public TextAnchor TextAnchor;
        public bool PopulateVertex;
        public bool SupportRichText;
        public bool Clip;
        public Vector2 ContentOffset;

        public int Size { get; set; }
        /// <summary>
        /// Receives the placeholder size requests, the rect reports and the closing End call of
        /// each Populate.
        /// </summary>
        public IVirtualCharsNotify VirtualCharsNotify { get; set; }
    }
}
