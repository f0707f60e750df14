/*
 * Holds the registered tag matchers in order and forwards each operation to them. Match tries them
 * one at a time, and the update and reset methods call every matcher.
 */
using System.Collections.Generic;
using RichText.Core.Metadata;

namespace RichText.Core.Tags
{
    /// <summary>
    /// 标签解析器
    /// </summary>
    public class TagParser : ITagParser
    {
        /// <summary>
        /// 匹配器
        /// </summary>
        private readonly List<ITagMatcher> _matchers = new List<ITagMatcher>(32);

        public void Add(ITagMatcher matcher)
        {
            // A matcher that is already listed is ignored, so it is not added twice; the cast
            // below throws for a matcher that does not derive from TagMatcher.
            if (_matchers.Contains(matcher)) return;
            _matchers.Add(matcher);
            ((TagMatcher) matcher).TagParser = this;
        }


        /// <summary>
        /// Returns the internal list itself, so any change made through it alters matching.
        /// </summary>
        public IList<ITagMatcher> GetAll()
        {
            return _matchers;
        }

        public void UpdateMeta(IMeta meta)
        {
            for (var i = 0; i < _matchers.Count; i++)
                _matchers[i].Update(meta);
        }

        public void UpdateTagDefValue(IMeta meta)
        {
            for (var i = 0; i < _matchers.Count; i++)
                _matchers[i].UpdateTagDefValue(meta);
        }

        public void Reset()
        {
            foreach (var matcher in _matchers)
            {
                matcher.Reset();
            }
        }

        public int Match(string text, int index)
        {
            var length = text.Length;
            // Rejects input that does not start with '<' or has fewer than three characters left,
            // the size of the shortest tag such as "<u>".
            if (text[index] != '<' || index + 3 > length) return 0;           /* 如果小于<最小字符大小 */
            for (var i = 0; i < _matchers.Count; i++)
            {
                var matcher = _matchers[i];
                var count = matcher.Match(text, index);
                // The first matcher that consumes characters wins, so registration order sets
                // priority.
                if (count > 0) return count;
            }

            return 0;
        }
    }
}
