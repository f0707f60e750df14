namespace RichText.Core.Tag
{
    /// <summary>
    /// A tag value kept on a tag queue.
    /// </summary>
    public interface ITag
    {
    }

    /// <summary>
    /// A class, so the value on top of a queue can be changed through the queue's getters.
    /// </summary>
    public class Tag<T> : ITag
    {
        public T Value { get; set; }
    }
}
