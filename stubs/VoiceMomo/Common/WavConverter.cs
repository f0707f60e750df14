// Small working replacement for the VoiceMomo library (outside code, not in the repository): writes a
// recording as a 16-bit PCM WAV file in a later frame and then raises OnComplete(ok, path).
using System;
using System.IO;
using UnityEngine;

namespace VoiceMomo.Common
{
    public class WavConverter
    {
        private readonly string _path;
        private readonly float[] _samples;
        private readonly int _frequency;
        private readonly int _channels;

        public event Action<bool, string> OnComplete;

        internal WavConverter(string path, float[] samples, int frequency, int channels)
        {
            _path = path;
            _samples = samples;
            _frequency = frequency;
            _channels = channels;
            VoiceDriver.Run(Convert);
        }

        private bool Convert()
        {
            bool ok = true;
            try
            {
                Write(_path, _samples, _frequency, _channels);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogWarning("Export failed: " + e.Message);
                ok = false;
            }
            OnComplete?.Invoke(ok, _path);
            return false;
        }

        internal static void Write(string path, float[] samples, int frequency, int channels)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                int bytes = samples.Length * 2;
                writer.Write("RIFF".ToCharArray());
                writer.Write(36 + bytes);
                writer.Write("WAVEfmt ".ToCharArray());
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)channels);
                writer.Write(frequency);
                writer.Write(frequency * channels * 2);
                writer.Write((short)(channels * 2));
                writer.Write((short)16);
                writer.Write("data".ToCharArray());
                writer.Write(bytes);
                foreach (float sample in samples)
                    writer.Write((short)(Mathf.Clamp(sample, -1f, 1f) * short.MaxValue));
            }
        }
    }
}
