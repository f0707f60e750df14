// Small working replacement for the VoiceMomo library (outside code, not in the repository): the object
// whose Update runs the clips' recording and playing and the exports, frame by frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoiceMomo.Common
{
    internal class VoiceDriver : MonoBehaviour
    {
        private static VoiceDriver _instance;
        private readonly List<Func<bool>> _steps = new List<Func<bool>>();

        /// <summary>Calls step every frame until it returns false.</summary>
        internal static void Run(Func<bool> step)
        {
            // A driver destroyed with the scene is made again.
            if (_instance == null)
                _instance = new GameObject("VoiceMomo").AddComponent<VoiceDriver>();
            if (!_instance._steps.Contains(step))
                _instance._steps.Add(step);
        }

        private void Update()
        {
            foreach (var step in _steps.ToArray())
                if (!step())
                    _steps.Remove(step);
        }
    }
}
