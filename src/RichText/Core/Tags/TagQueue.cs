using RichText.Core.Tag;

namespace RichText.Core.Tags
{
    /// <summary>
    /// 标签队列
    /// </summary>
    public class TagQueue<T> : ITagQueue<T> where T: ITag, new()
    {     
        /// <summary>
        /// CurrentTag is the innermost open tag, and DefaultTag is the base used when no tag is
        /// open.
        /// </summary>
        public T CurrentTag => _statusMachine.Peek();
        public T DefaultTag => _statusMachine.DefStatus;

        /// <summary>
        /// 状态机
        /// </summary>
        private StatusStack<T> _statusMachine;

        /// <summary>
        /// 构造
        /// </summary>
        public TagQueue()
        {
            // Without an explicit default, a fresh T() is used as the base.
            Init(new T());
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="tag"></param>
        public TagQueue(T tag)
        {
            Init(tag);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="v"></param>
        public void Push(T v)
        {
            _statusMachine.Push(v);
        }

        /// <summary>
        /// 弹出
        /// </summary>
        public void Pop()
        {
            _statusMachine.Pop();
        }

        /// <summary>
        /// 主观上的重置
        /// </summary>
        public void Reset()
        {
            // Returns the stack to its base default tag.
            _statusMachine.Clear();
        }

        /// <summary>
        /// 计数
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            return _statusMachine.Count();
        }
        
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="defaultTag"></param>
        private void Init(T defaultTag)
        {
            _statusMachine = new StatusStack<T>(defaultTag);
        }
    }
}
