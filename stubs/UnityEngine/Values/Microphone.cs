// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    // The devices are the host's (Engine.MicrophoneDevices). A recording fills a looping clip in real time
    // (Time.time); the device gives silence, so the samples written are zeros.
    public static class Microphone
    {
        private static readonly Dictionary<string, (AudioClip Clip, float Start, bool Loop)> Recordings =
            new Dictionary<string, (AudioClip, float, bool)>();

        public static string[] devices
        {
            get
            {
                string[] host = Engine.MicrophoneDevices;
                return host == null ? new string[0] : (string[])host.Clone();
            }
        }

        // A null or empty name is the first device; an unknown device gives null.
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            string device = Device(deviceName);
            if (device == null)
            {
                Debug.LogError("Microphone device not found: " + deviceName);
                return null;
            }
            var clip = new AudioClip(lengthSec * frequency, 1, frequency) { name = "Microphone" };
            Recordings[device] = (clip, Time.time, loop);
            return clip;
        }

        public static void End(string deviceName) => Recordings.Remove(Device(deviceName) ?? "");

        public static bool IsRecording(string deviceName) =>
            Recordings.TryGetValue(Device(deviceName) ?? "", out var r) && (r.Loop || Written(r) < r.Clip.samples);

        // The sample the device writes next, wrapping when the clip loops; 0 when it is not recording.
        public static int GetPosition(string deviceName)
        {
            if (!Recordings.TryGetValue(Device(deviceName) ?? "", out var r))
            {
                return 0;
            }
            int written = Written(r);
            return r.Loop ? written % r.Clip.samples : Mathf.Min(written, r.Clip.samples);
        }

        private static int Written((AudioClip Clip, float Start, bool Loop) r) => (int)((Time.time - r.Start) * r.Clip.frequency);

        private static string Device(string deviceName)
        {
            string[] all = devices;
            if (string.IsNullOrEmpty(deviceName))
            {
                return all.Length > 0 ? all[0] : null;
            }
            return System.Array.IndexOf(all, deviceName) >= 0 ? deviceName : null;
        }

        internal static void Reset() => Recordings.Clear();
    }
}
