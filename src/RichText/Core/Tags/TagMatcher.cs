using RichText.Core.Tag;
using RichText.Core.Metadata;

namespace RichText.Core.Tags
{
    /// <summary>
    /// 标签匹配器
    /// </summary>
    public abstract class TagMatcher<T> : TagMatcher
    {
        /// <summary>
        /// 当前值
        /// </summary>
        public T CurrentValue
        {
            // Reads and writes the value on top of the tag stack, so it reflects the innermost
            // open tag of this kind.
            get => _tagQueue.CurrentTag.Value;
            set => _tagQueue.CurrentTag.Value = value;
        }
        /// <summary>
        /// 默认值
        /// </summary>
        public T DefaultValue
        {
            // The bottom value is returned after every pushed tag has been popped, and also after
            // a reset.
            get => _tagQueue.DefaultTag.Value;
            set => _tagQueue.DefaultTag.Value = value;
        }

        /// <summary>
        /// 单标签解析器
        /// </summary>
        protected SingleTagParser Parser => _parser;
        /// <summary>
        /// This field is static in a generic class, so one parser is shared by all matchers with
        /// the same T. Its parse state is valid only until the next Parse call.
        /// </summary>
        private static readonly SingleTagParser _parser = new SingleTagParser();
        
        /// <summary>
        /// 标记 Queue
        /// </summary>
        private readonly TagQueue<Tag<T>> _tagQueue;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="defValue">默认值</param>
        protected TagMatcher(T defValue)
        {
            // The default tag becomes the stack base, so CurrentValue always has a value to
            // return.
            _tagQueue = new TagQueue<Tag<T>>(new Tag<T> {Value = defValue});
            // Exposes the same queue through the non-generic base.
            Tags = _tagQueue;
        }
        /// <summary>
        /// 堆栈压入值
        /// </summary>
        /// <param name="v"></param>
        protected void Push(T v)
        {
            // Each opening tag pushes a new wrapper object, so nested tags of the same kind stack
            // up and close in reverse order.
            var tV = new Tag<T> {Value = v};
            _tagQueue.Push(tV);
        }
        /// <summary>
        /// 弹出值
        /// </summary>
        protected void Pop()
        {
            _tagQueue.Pop();
        }

        /// <summary>
        /// 匹配解释标签
        /// </summary>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <param name="unTag"></param>
        /// <returns></returns>
        protected virtual int MatchUnTag(string text, int index, string unTag)
        {
            // 不是解释标签
            if (!TagUtility.IsTagFront(text, index, unTag)) return 0;
            // A closing tag does not check which value it closes. It simply removes the innermost
            // one.
            Pop();
            // The caller moves forward past the whole closing tag, for example 4 characters for
            // "</u>".
            return unTag.Length;
        }
    }
}
