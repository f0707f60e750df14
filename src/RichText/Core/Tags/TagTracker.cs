using System;
using RichText.Core.Tag;
using RichText.Core.Generator;
using RichText.Core.Metadata;
using RichText.Core.Tags.ItalicTag;
using RichText.Core.Tags.UnderlineTag;
using RichText.Core.Tags.StrikeTag;
using RichText.Core.Tags.SupTag;
using RichText.Core.Tags.SubTag;
using RichText.Core.Tags.PlaceHolderTag;
using RichText.Core.Tags.PinyinTag;
using RichText.Core.Tags.OutlineTag;

namespace RichText.Core.Tags
{
    /// <summary>
    /// 标签追踪器
    /// </summary>
    public class TagTracker
    {
        /// <summary>
        /// 当前元数据
        /// </summary>
        public IMeta CurInfo { get;private set; }
        /// <summary>
        /// Public field. It is not set anywhere in this class.
        /// </summary>
        public Character CurrentInfo;
       

        private readonly IMetaMgr _metaMgr;
        private readonly ITagParser _tagParser;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="metaMgr"></param>
        /// <param name="tagParser"></param>
        public TagTracker(IMetaMgr metaMgr, ITagParser tagParser)
        {
            // The null checks come before Clear, which uses both dependencies.
            if (metaMgr == null) throw new ArgumentNullException("metaMgr");
            if (tagParser == null) throw new ArgumentNullException("tagParser");
            _metaMgr = metaMgr;
            _tagParser = tagParser;
            // Starts each instance from a clean, recorded base state.
            Clear();
        }

        /// <summary>
        /// Both dependencies stay null with this constructor, so Clear and ParseTagOnce need the
        /// other constructor.
        /// </summary>
        public TagTracker() { }
        
        /// <summary>
        /// 清理
        /// </summary>
        public void Clear()
        {
            // Clears recorded characters and matcher stacks before seeding the initial meta at raw
            // index 0.
            _metaMgr.ClearChar();
            _tagParser.Reset();
            CurInfo = new Meta(0);
            UpdateAndRecord(CurInfo);
        }

        /// <summary>
        /// 追踪1次
        /// </summary>
        public int ParseTagOnce(string text,int index, int rawIndex)
        {
            // Returns the number of text characters the tag uses, or 0 if index does not start a
            // known tag.
            var count = _tagParser.Match(text,index);
            if (count == 0) return count;
            // A closing tag has already popped its matcher's stack, so the meta recorded for it
            // holds the style that resumes after it.
            // A tag at the index where the current run starts restyles that run, so each start
            // index keeps a single key.
            if (CurInfo.StartIdx == rawIndex)
            {
                _tagParser.UpdateMeta(CurInfo);
                return count;
            }
            // Cloning keeps meta that was already recorded from being changed by the new tag
            // state.
            CurInfo = CurInfo.Clone() as Meta;
            // rawIndex marks where in the visible text this style run starts.
            CurInfo.StartIdx = rawIndex;
            UpdateAndRecord(CurInfo);
            return count;
        }

        /// <summary>
        /// 更新并记录
        /// </summary>
        /// <param name="meta"></param>
        private void UpdateAndRecord(IMeta meta)
        {
            // Matchers must update the meta before it is stored, so the stored entry holds the new
            // tag state.
            _tagParser.UpdateMeta(meta);
            _metaMgr.AddCharKey(meta);
        }
    }
}
