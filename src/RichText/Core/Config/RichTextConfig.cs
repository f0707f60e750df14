using System.Collections.Generic;
using RichText.Common;

namespace RichText.Core.Config
{
    /// <summary>
    /// Settings of the rich text. FontItems are registered, beside the builtin Arial, when the
    /// font manager is first built, so a host adds its fonts before that.
    /// </summary>
    public class RichTextConfig
    {
        public static RichTextConfig Instance => Singleton<RichTextConfig>.Instance;

        public List<FontItem> FontItems { get; } = new List<FontItem>();
    }
}
