// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Microphone
    {
        public static string[] devices
        {
            get
            {
                string[] host = Engine.MicrophoneDevices;
                return host == null ? new string[0] : (string[])host.Clone();
            }
        }
    }
}
