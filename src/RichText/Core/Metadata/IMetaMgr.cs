using System;
using System.Collections.Generic;

namespace RichText.Core.Metadata
{
    /// <summary>
    /// 元数据管理器
    /// </summary>
    public interface IMetaMgr
    {
        /// <summary>
        /// 字符元数据键
        /// </summary>
        /// <value>The key char metadatas.</value>
        IList<IMeta> KeyCharMetadatas { get; }

        /// <summary>
        /// Add the specified idx.
        /// </summary>
        /// <param name="idx">Index.</param>
        IMeta AddCharKey(int idx);

        /// <summary>
        /// Add the specified meta.
        /// </summary>
        /// <param name="meta">Meta.</param>
        void AddCharKey(IMeta meta);

        /// <summary>
        /// Deletes the char key.
        /// </summary>
        /// <param name="idx">Index.</param>
        void DeleteCharKey(int idx);

        /// <summary>
        /// Determines whether this instance contains char key the specified idx.
        /// </summary>
        /// <returns><c>true</c> if this instance contains char key the specified idx; otherwise, <c>false</c>.</returns>
        /// <param name="idx">Index.</param>
        bool ContainsCharKey(int idx);

        /// <summary>
        /// 尝试获得密钥
        /// </summary>
        /// <returns>The get char key.</returns>
        /// <param name="idx">Index.</param>
        /// <param name="meta">Meta.</param>
        bool TryGetCharKey(int idx, out IMeta meta);

        /// <summary>
        /// 获得字符元数据
        /// </summary>
        /// <returns>The character meta.</returns>
        /// <param name="idx">Index.</param>
        IMeta GetChar(int idx);

        /// <summary>
        /// 修改本文本数据
        /// </summary>
        /// <param name="startIdx">Start index.</param>
        /// <param name="endIdx">End index.</param>
        /// <param name="needModify">Predicate.</param>
        /// <param name="modify">Modify.</param>
        void ModifyChar(int startIdx, int endIdx, Func<IMeta, bool> needModify, Action<IMeta> modify);

        /// <summary>
        /// Batchs the char.
        /// </summary>
        void BatchChar();

        /// <summary>
        /// Clears the char.
        /// </summary>
        void ClearChar();

    }
}
