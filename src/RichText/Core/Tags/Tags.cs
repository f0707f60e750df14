/*
 * Keeps a per-tag state stack whose Peek falls back to a default value when empty, and an abstract
 * base for tag matchers holding a parser and a tag queue. The base Reset forwards to the queue,
 * Match returns 0 unless overridden, and Update and UpdateTagDefValue are left to subclasses.
 */
using System.Collections.Generic;
using RichText.Core.Metadata;

namespace RichText.Core.Tags
{
    /// <summary>
    /// 标签状态的基类
    /// </summary>
    public class StatusStack<T>
    {
        /// <summary>
        /// Stack中的默认值
        /// </summary>
        public T DefStatus { get; set; }

        /// <summary>
        /// 每个状态值的Stack
        /// </summary>
        private readonly Stack<T> _stackStatus = new Stack<T>();

        /// <summary>
        /// 使用默认值创建状态Stack
        /// </summary>
        public StatusStack(T defStatus)
        {
            DefStatus = defStatus;
        }

        /// <summary>
        /// 清除对应状态的Stack
        /// </summary>
        public void Clear()
        {
            _stackStatus.Clear();
        }

        /// <summary>
        /// 返回状态值，如果Stack中没有数据，就返回默认值
        /// </summary>
        public T Peek()
        {
            // The default is never stored in the stack, so Peek on an empty stack returns
            // DefStatus without removing anything.
            return (_stackStatus.Count == 0) ? DefStatus : _stackStatus.Peek();
        }

        /// <summary>
        /// 返回状态值，如果Stack中没有数据，就返回类型的默认值，同时移除Stack中对应的数据
        /// </summary>
        public T Pop()
        {
            // Unlike Peek, an empty stack yields default(T), not DefStatus; for a reference T this
            // is null.
            return _stackStatus.Count == 0 ? default(T) : _stackStatus.Pop();
        }

        /// <summary>
        /// 向Stack中插入数据
        /// </summary>
        public void Push(T item)
        {
            _stackStatus.Push(item);
        }

        /// <summary>
        /// Stack的数量
        /// </summary>
        /// <returns>+1表示包括默认值的总数量</returns>
        public int Count()
        {
            // An empty stack reports 1, two pushes report 3.
            return _stackStatus.Count + 1;
        }
    }

    public abstract class TagMatcher : ITagMatcher
    {
        public ITagParser TagParser { get; set; }

        public ITagQueue Tags { get; protected set; }

        public virtual void Reset()
        {
            Tags.Reset();
        }

        public virtual int Match(string text, int index)
        {
            return 0;
        }

        public abstract void Update(IMeta meta);

        public abstract void UpdateTagDefValue(IMeta meta);
    }
}
