namespace RichText.Core.Tags
{
    /// <summary>
    /// Non-generic base, so queues of any tag type can be popped, counted and reset together.
    /// </summary>
    public interface ITagQueue
    {
        /// <summary>
        /// Pop this instance.
        /// </summary>
        void Pop();

        /// <summary>
        /// Count this instance.
        /// </summary>
        int Count();

        /// <summary>
        /// Reset this instance.
        /// </summary>
        void Reset();
    }


    /// <summary>
    /// Tag queue.
    /// </summary>
    public interface ITagQueue<T> : ITagQueue
    {
        /// <summary>
        /// Gets the current tag.
        /// </summary>
        /// <value>The current tag.</value>
        T CurrentTag { get; }

        /// <summary>
        /// Gets the default tag.
        /// </summary>
        /// <value>The default tag.</value>
        T DefaultTag { get; }

        /// <summary>
        /// Push the specified t.
        /// </summary>
        /// <param name="t">T.</param>
        void Push(T t);
    }
}
