// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using System.IO;

namespace UnityEngine
{
    // Loads synchronously in the constructor: local paths and file:// URLs; the network is disabled.
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            Load(url);
        }

        /// <summary>
        /// Fixed at true in this stub; in Unity it stays false until the download finishes.
        /// </summary>
        public bool isDone => true;
        public string error { get; private set; }
        public byte[] bytes { get; private set; }

        public void Dispose()
        {
        }

        private void Load(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                error = "empty url";
                return;
            }
            string lower = url.ToLowerInvariant();
            if (lower.StartsWith("http://") || lower.StartsWith("https://"))
            {
                error = "network disabled";
                return;
            }
            string path = url;
            if (lower.StartsWith("file:"))
            {
                string rest = url.Substring(5).TrimStart('/');
                bool drive = rest.Length >= 2 && char.IsLetter(rest[0]) && rest[1] == ':';
                path = drive ? rest : "/" + rest;
                if (!File.Exists(path) && path.IndexOf('%') >= 0)
                {
                    path = Uri.UnescapeDataString(path);
                }
            }
            try
            {
                if (!File.Exists(path))
                {
                    error = "Couldn't open file " + path;
                    return;
                }
                bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                error = e.Message;
                bytes = null;
            }
        }
    }
}
