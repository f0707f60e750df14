// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
namespace UnityEngine
{
    // Sample data of a clip, interleaved by channel.
    public sealed class AudioClip : Object
    {
        private readonly float[] _data;

        internal AudioClip(int samples, int channels, int frequency)
        {
            this.samples = samples;
            this.channels = channels;
            this.frequency = frequency;
            _data = new float[samples * channels];
        }

        public int samples { get; }
        public int channels { get; }
        public int frequency { get; }

        // Fills data from offsetSamples on, wrapping round the clip's end.
        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = _data[(offsetSamples * channels + i) % _data.Length];
            }
            return true;
        }
    }
}
