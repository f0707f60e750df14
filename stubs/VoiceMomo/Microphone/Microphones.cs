// Small working replacement for the VoiceMomo library (outside code, not in the repository): the
// microphones are the engine's (UnityEngine.Microphone), each recording into a looping clip.
using UnityEngine;

namespace VoiceMomo.Microphone
{
    public interface IMicrophones
    {
        string[] Devices { get; }

        AudioClip Start(string device, int frequency);
        int GetPosition(string device);
        bool IsRecording(string device);
        void End(string device);
    }

    public class Microphones : IMicrophones
    {
        // Seconds the looping clip holds; a clip reads what was written at least once a frame.
        private const int LoopSeconds = 10;

        public static Microphones Instance { get; } = new Microphones();

        public string[] Devices => UnityEngine.Microphone.devices;

        public AudioClip Start(string device, int frequency) => UnityEngine.Microphone.Start(device, true, LoopSeconds, frequency);

        public int GetPosition(string device) => UnityEngine.Microphone.GetPosition(device);

        public bool IsRecording(string device) => UnityEngine.Microphone.IsRecording(device);

        public void End(string device) => UnityEngine.Microphone.End(device);
    }
}
