// Small working replacement for the VoiceMomo library (outside code, not in the repository): the memo lists
// the microphones and makes a voice clip for one of them, kept under the storage path.
using System;
using VoiceMomo.Common;
using VoiceMomo.Microphone;
using VoiceMomo.Storage;

namespace VoiceMomo
{
    public interface IVoiceMemo
    {
        string[] AvailableDevices { get; }

        IVoiceClip Create(string device, int frequency, int channels);
    }

    public class VoiceMemo : IVoiceMemo
    {
        private readonly IMicrophones _microphones;
        private readonly IVoiceStorage _storage;

        /// <summary>Transcription is not part of this replacement: the driver is taken and not used.</summary>
        public VoiceMemo(IMicrophones microphones, IVoiceStorage storage, TranscribeDriver transcribeDriver)
        {
            _microphones = microphones;
            _storage = storage;
        }

        public string[] AvailableDevices => _microphones.Devices;

        /// <summary>A clip of the device, named after the time it was made.</summary>
        public IVoiceClip Create(string device, int frequency, int channels)
        {
            return new VoiceClip(_microphones, _storage, device, frequency, channels)
            {
                ClipName = "Voice_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".wav"
            };
        }
    }
}
