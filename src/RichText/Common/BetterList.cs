namespace RichText.Common
{
    /// <summary>
    /// A growable list of structs read and written in place by index; Clear keeps the buffer for
    /// the next pass.
    /// </summary>
    public class BetterList<T>
    {
        private T[] _buffer;

        /// <summary>
        /// Number of items in use, which may be below the buffer's length.
        /// </summary>
        public int size { get; private set; }

        public BetterList(int capacity)
        {
            _buffer = new T[capacity];
        }

        public T this[int i]
        {
            get => _buffer[i];
            set => _buffer[i] = value;
        }

        public void Add(T item)
        {
            // The buffer doubles when full, so adding stays cheap for long meshes.
            if (size == _buffer.Length) System.Array.Resize(ref _buffer, System.Math.Max(4, size * 2));
            _buffer[size++] = item;
        }

        public void Clear()
        {
            size = 0;
        }
    }
}
