/*
 * Picks the recorder's first input device at start, taking the VoiceRecorder from the same
 * GameObject; OnDeviceSelected forwards any other index to it.
 */
using VoiceMomo;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using TaskManager;

namespace MeldeLor.UI
{

    public class VoiceDeviceSelector : RecorderComponent
    {
        void Start()
        {
            Recorder = GetComponent<VoiceRecorder>();
            Recorder.OnDeviceSelected(0);
        }


        private void OnDeviceSelected(int index)
        {
            Recorder.OnDeviceSelected(index);
        }
    }
}
