/*
 * Keeps fonts in a dictionary by name and pushes one scale factor into each. The setter updates
 * every stored font, and Add stamps the current factor on each new font before storing it, so
 * later additions match.
 */
using System.Collections.Generic;
using System.Linq;
using RichText.Core.Config;
using RichText.Core.Solution.Native;

namespace RichText.Core.Fnt
{
    /// <summary>
    /// The fonts by name. ScaleFactor is handed on to every font, those added later included.
    /// </summary>
    public class FontManager : IFontManager
    {
        private readonly Dictionary<string, IFont> _fonts = new Dictionary<string, IFont>();
        private float _scaleFactor = 1f;

        public float ScaleFactor
        {
            get => _scaleFactor;
            set
            {
                _scaleFactor = value;
                foreach (var font in _fonts.Values) font.ScaleFactor = value;
            }
        }

        public string[] GetAllFont()
        {
            return _fonts.Keys.ToArray();
        }

        public void Add(string name, IFont font)
        {
            font.ScaleFactor = _scaleFactor;
            // Indexer assignment, so a repeated name replaces the earlier font instead of
            // throwing.
            _fonts[name] = font;
        }

        public void Remove(string name)
        {
            _fonts.Remove(name);
        }

        public void Clear()
        {
            _fonts.Clear();
        }

        public IFont Get(string name)
        {
            // An unknown name gives null, not an exception.
            return _fonts.TryGetValue(name, out var font) ? font : null;
        }

        public bool ContainKey(string key)
        {
            return _fonts.ContainsKey(key);
        }

        public void AddFonts(List<FontItem> fontItems)
        {
            // Each item becomes a NativeFont loading the builtin font at its Path; when items
            // share a name, the last one is kept.
            foreach (var item in fontItems) Add(item.Name, new NativeFont(item.Name, new BuiltinFontLoader(item.Path)));
        }

        public void RemoveFonts(List<FontItem> fontItems)
        {
            // Removes by name alone, whichever font is stored under it.
            foreach (var item in fontItems) Remove(item.Name);
        }
    }
}
