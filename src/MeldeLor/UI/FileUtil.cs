/*
 * Loads a resource through Unity's WWW and returns its bytes, or null if the request reports an
 * error; the other three methods each repeat that whole load to build a stream, a length or a
 * presence check.
 */
using System.IO;
using UnityEngine;

namespace MeldeLor.UI {
    /// <summary>
    /// 文件工具类
    /// </summary>
    public class FileUtil {
        public static byte[] GetBytes(string path) {
            WWW www = new WWW(path);

            // Spins on the calling thread without yielding until the request finishes.
            while (!www.isDone) {
            }

            byte[] bytes = null;
            if (string.IsNullOrEmpty(www.error)) {
                bytes = www.bytes;
            }

            www.Dispose();
            return bytes;
        }

        public static MemoryStream GetStream(string path) {
            byte[] bytes = GetBytes(path);
            if (bytes == null || bytes.Length == 0)
                return null;

            return new MemoryStream(bytes);
        }

        public static int GetLength(string path) {
            byte[] bytes = GetBytes(path);
            return bytes != null ? bytes.Length : 0;
        }

        public static bool DoesExist(string path) {
            byte[] bytes = GetBytes(path);
            return bytes != null && bytes.Length > 0;
        }
    }
}
