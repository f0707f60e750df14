/*
 * Loads a Unity built-in font by path on the first read of Fnt and caches it for later reads; an
 * empty or null path fails at construction.
 */
namespace RichText.Core.Fnt
{
    using System;
    using UnityEngine;

    public class BuiltinFontLoader : IFontLoader
    {
        private readonly string _path;
        private Font _font;

        public Font Fnt => _font ?? (_font = Load());

        public BuiltinFontLoader(string path)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
            _path = path;
        }

        private Font Load()
        {
            var fnt = Resources.GetBuiltinResource<Font>(_path);
            // A missing font throws instead of being cached, so each later read of Fnt retries the
            // load.
            if (fnt == null) throw new ApplicationException(string.Format("Path {0} do not find any builtin font", _path));

            return fnt;
        }
    }
}
