// Small working replacement for the VoiceMomo library (outside code, not in the repository): a voice clip
// records the samples its microphone writes while it plays, plays the recording back by moving its play
// head over the frames (while it records, the head rides at the recording's end), and writes it as a WAV file (under the storage path when it ends, or by Export).
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using VoiceMomo.Common;
using VoiceMomo.Microphone;
using VoiceMomo.Storage;

namespace VoiceMomo
{
    public interface IVoiceClip
    {
        bool IsInitialized { get; }
        bool IsRecording { get; }
        float PlayHead { get; set; }
        float Total { get; }
        string ClipName { get; set; }

        void Start();
        void MicPlay();
        void MicPause();
        void End();
        void Stop();
        void Play();
        void Pause();
        float GetLevel(float time, float length);
        WavConverter Export(string path);
    }

    internal class VoiceClip : IVoiceClip
    {
        private readonly IMicrophones _microphones;
        private readonly IVoiceStorage _storage;
        private readonly string _device;
        private readonly int _frequency;
        private readonly int _channels;
        private readonly List<float> _samples = new List<float>();
        // The loudest sample of each hundredth of a second, for GetLevel.
        private readonly List<float> _peaks = new List<float>();
        private AudioClip _micClip;
        private int _readPosition;
        private float _playHead;
        private bool _playing;
        // After End the next MicPlay starts a new recording; _unsaved marks samples not yet in the storage.
        private bool _ended;
        private bool _unsaved;

        internal VoiceClip(IMicrophones microphones, IVoiceStorage storage, string device, int frequency, int channels)
        {
            _microphones = microphones;
            _storage = storage;
            _device = device;
            _frequency = frequency;
            _channels = channels;
        }

        public string ClipName { get; set; }

        public bool IsInitialized => _micClip != null;

        public bool IsRecording { get; private set; }

        /// <summary>Seconds recorded.</summary>
        public float Total => _samples.Count / (float)(_frequency * _channels);

        public float PlayHead
        {
            get { return _playHead; }
            set { _playHead = Mathf.Clamp(value, 0f, Total); }
        }

        /// <summary>Opens the microphone.</summary>
        public void Start()
        {
            _micClip = _microphones.Start(_device, _frequency);
        }

        /// <summary>Records from now on; what the microphone heard while paused is left out.</summary>
        public void MicPlay()
        {
            if (!IsInitialized)
                return;
            if (_ended)
            {
                _samples.Clear();
                _peaks.Clear();
                _playHead = 0f;
                _ended = false;
            }
            _playing = false;
            _readPosition = _microphones.GetPosition(_device);
            IsRecording = true;
            VoiceDriver.Run(Update);
        }

        public void MicPause()
        {
            Take();
            IsRecording = false;
        }

        /// <summary>Stops recording and playing, closes the microphone and keeps the recording under the storage path.</summary>
        public void End()
        {
            MicPause();
            _playing = false;
            if (IsInitialized)
                _microphones.End(_device);
            _micClip = null;
            _ended = true;
            if (_unsaved)
            {
                WavConverter.Write(Path.Combine(_storage.Path, ClipName), _samples.ToArray(), _frequency, _channels);
                _unsaved = false;
            }
        }

        /// <summary>Plays from the play head to the end of the recording.</summary>
        public void Play()
        {
            if (IsRecording)
                return;
            _playing = true;
            VoiceDriver.Run(Update);
        }

        public void Pause()
        {
            _playing = false;
        }

        public void Stop()
        {
            _playing = false;
            _playHead = 0f;
        }

        /// <summary>The loudest sample (0..1) in the seconds from time to time + length, to a hundredth of a second.</summary>
        public float GetLevel(float time, float length)
        {
            float level = 0f;
            for (int i = Mathf.Max(0, (int)(time * 100)); i < Mathf.Min(_peaks.Count, Mathf.CeilToInt((time + length) * 100)); i++)
                level = Mathf.Max(level, _peaks[i]);
            return level;
        }

        /// <summary>Writes the recording as a WAV file at path in a later frame.</summary>
        public WavConverter Export(string path)
        {
            return new WavConverter(path, _samples.ToArray(), _frequency, _channels);
        }

        /// <summary>Adds the samples the microphone wrote since the last read.</summary>
        private void Take()
        {
            if (!IsRecording || !_microphones.IsRecording(_device))
                return;
            int position = _microphones.GetPosition(_device);
            int count = (position - _readPosition + _micClip.samples) % _micClip.samples;
            var data = new float[count * _micClip.channels];
            _micClip.GetData(data, _readPosition);
            int block = _frequency * _channels / 100;
            for (int i = 0; i < data.Length; i++)
            {
                if ((_samples.Count + i) / block == _peaks.Count)
                    _peaks.Add(0f);
                _peaks[_peaks.Count - 1] = Mathf.Max(_peaks[_peaks.Count - 1], Mathf.Abs(data[i]));
            }
            _samples.AddRange(data);
            _readPosition = position;
            _unsaved |= count > 0;
            _playHead = Total;
        }

        /// <summary>One frame of recording and playing; false when neither goes on.</summary>
        private bool Update()
        {
            Take();
            if (_playing)
            {
                _playHead = Mathf.Min(_playHead + Time.deltaTime, Total);
                _playing = _playHead < Total;
            }
            return IsRecording || _playing;
        }
    }
}
