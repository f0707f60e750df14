/*
 * Base for components that use a VoiceRecorder: Memo comes from VoiceRecorder's static Memo, and
 * VoiceClip comes from the assigned Recorder, which must be set first.
 */
using VoiceMomo;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// 独立的语音组件模块其内部可以获取的父类。
    /// M类的 子节点相关组件。
    /// </summary>
    public class RecorderComponent : MonoBehaviour
    {
        public VoiceRecorder Recorder;

        protected IVoiceMemo Memo => VoiceRecorder.Memo;

        protected IVoiceClip VoiceClip => Recorder.VoiceClip;
    }
}
