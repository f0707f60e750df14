// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
namespace UnityEngine
{
    public struct CharacterInfo
    {
        public int advance { get; set; }
        public int minX { get; set; }
        public int maxX { get; set; }
        public int minY { get; set; }
        public int maxY { get; set; }
        public int glyphHeight => maxY - minY;
        public Vector2 uvBottomLeft { get; set; }
        public Vector2 uvTopLeft { get; set; }
        public Vector2 uvTopRight { get; set; }
        public Vector2 uvBottomRight { get; set; }
    }
}
