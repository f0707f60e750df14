using System;
using System.Collections.Generic;

namespace RichText.Core.Tag
{
    /// <summary>
    /// Reads one tag of the form "&lt;name key=value key=value&gt;" with unquoted values. The
    /// attributes and Length hold until the next Parse.
    /// </summary>
    public class SingleTagParser
    {
        private readonly Dictionary<string, string> _attributes = new Dictionary<string, string>();

        /// <summary>
        /// From '&lt;' through '&gt;', both included.
        /// </summary>
        public int Length { get; private set; }

        /// <summary>
        /// False when index is not at '&lt;', there is no '&gt;', the tag is not named name, or a
        /// part after the name is not key=value.
        /// </summary>
        public bool Parse(string text, int index, string name)
        {
            _attributes.Clear();
            Length = 0;
            if (index < 0 || index >= text.Length || text[index] != '<') return false;
            var end = text.IndexOf('>', index);
            if (end == -1) return false;

            var parts = text.Substring(index + 1, end - index - 1).Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0] != name) return false;
            for (var i = 1; i < parts.Length; i++)
            {
                var eq = parts[i].IndexOf('=');
                if (eq <= 0) return false;
                _attributes[parts[i].Substring(0, eq)] = parts[i].Substring(eq + 1);
            }

            Length = end - index + 1;
            return true;
        }

        public bool HasAttribute(string key)
        {
            return _attributes.ContainsKey(key);
        }

        public string GetAttributeValue(string key)
        {
            return _attributes[key];
        }
    }
}
