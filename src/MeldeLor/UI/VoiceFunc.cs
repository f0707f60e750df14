/*
 * Drives the bottom control bar of a voice recorder. It finds five buttons under a fixed child
 * path and keeps separate state machines for recording and playback. It then calls into the
 * inherited VoiceClip and Recorder to record, play, delete, confirm and export a clip. Button
 * clicks go through OnRecordButton and OnBtnPlayer, which advance _micStatus or _playerStatus and
 * lock the opposing buttons while one activity runs. Update polls for a microphone about once a
 * second and disables every button when none is present, and OnDelete, OnConfirm and OnSave all
 * end by clearing both states through ResetRecordStatus.
 */
using NGUI = UnityEngine.UI;

using System;
using UnityEngine;

namespace MeldeLor.UI
{
    public class VoiceFunc : RecorderComponent
    {
        private NGUI.Toggle BtnPlayer;
        private NGUI.Button BtnMic;
        private NGUI.Button Delete;
        private NGUI.Button Confirm;
        private NGUI.Button Save;
        private VoiceTimeline _timeline;

        public Action<string> OnSaveFinish;
        
        private void Awake()
        {
            // Awake runs before Start, so these lookups finish before Start attaches listeners; a
            // missing child path makes Find return null, and GetComponent then throws.
            this.Recorder = GetComponentInParent<VoiceRecorder>();
            BtnPlayer = transform.Find("Bottom/BottomOperate/Play").GetComponent<NGUI.Toggle>();
            BtnMic = transform.Find("Bottom/BottomOperate/Record").GetComponent<NGUI.Button>();
            Delete = transform.Find("Bottom/BottomOperate/Delete").GetComponent<NGUI.Button>();
            Confirm = transform.Find("Bottom/BottomOperate/Confirm").GetComponent<NGUI.Button>();
            Save = transform.Find("Bottom/BottomOperate/Save").GetComponent<NGUI.Button>();

            _timeline = this.GetComponent<VoiceTimeline>();
        }

        /// <summary>
        /// Seconds accumulated since the last microphone check; Update resets it to zero once it
        /// passes one second, dropping any overshoot, so a check lands roughly once per second.
        /// </summary>
        private float timeDelta = 0f;
        /// <summary>
        /// One enum serves both state machines: for the microphone, Play means recording and Pause
        /// means a paused recording.
        /// </summary>
        internal enum Status
        {
            None,
            Play,
            Pause
        }

        internal Status _micStatus = Status.None;
        private Status _playerStatus = Status.None;
        private string _saveAsPath = "";
        private string _fileName = "Clip";
        internal bool beChanged = false;
        /// <summary>
        /// Stays false until the record button is first pressed; while it is false, every
        /// successful CheckMic re-enables all five buttons and clears the tip.
        /// </summary>
        private bool interact = false;
        internal bool CheckMic()
        {
            // With a device present this returns true; with none it disables the buttons, shows a
            // tip and clears interact, so the buttons are re-enabled once a device appears.
            if (Microphone.devices.Length > 0)
            {
                if (!this.interact)
                {
                    Interatable(true);
                    _timeline.SetTips("");
                }

                return true;
            }
            else if (Microphone.devices.Length == 0)
            {
                this.interact = false;
                Interatable(false);
                _timeline.SetTips("麦克风未连接");
                return false;
            }

            return false;
        }

        void Interatable(bool active)
        {
            BtnPlayer.interactable = active;
            BtnMic.interactable = active;
            Delete.interactable = active;
            Confirm.interactable = active;
            Save.interactable = active;
        }
        void Update()
        {
            timeDelta += Time.deltaTime;
            if (timeDelta > 1f)
            {
                CheckMic();
                timeDelta = 0f;
            }
        }
        void Start()
        {
            BtnPlayer.onValueChanged.AddListener(OnBtnPlayer);
            Delete.onClick.AddListener(OnDelete);
            Save.onClick.AddListener(OnSave);
            Confirm.onClick.AddListener(OnConfirm);
            BtnMic.onClick.AddListener(OnRecordButton);

            UpdateMicText();
        }

        public void OnDelete()
        {
            if (VoiceClip == null) return;
            VoiceClip.End();
            VoiceClip.Stop();
            // Clearing both states returns the record button to its first-press behaviour; the
            // file is removed only after the clip has been ended and stopped.
            ResetRecordStatus();
            CheckAndDeleteFile();
            BtnMic.interactable = true;
            BtnPlayer.isOn = false;
        }

        void CheckAndDeleteFile()
        {
            if (VoiceClip != null)
            { 
                // Joins the recorder's storage folder with the clip name; File.Delete does nothing
                // when no file exists at that path.
                string filePath = System.IO.Path.Combine(this.Recorder.StoragePath, VoiceClip.ClipName);
                if (string.IsNullOrEmpty(filePath)) return;
                System.IO.File.Delete(filePath);
            }
        }
        public void OnConfirm()
        {
            if (VoiceClip == null) return;
            VoiceClip.End();
            ResetRecordStatus();
        }

        private void ResetRecordStatus()
        {
            beChanged = false;
            this._micStatus = Status.None;
            this._playerStatus = Status.None;
            UpdateMicText();
        }
        public void OnSave()
        {
            if (string.IsNullOrEmpty(this.SaveAsPath))
            {
                Debug.Log("请设置另存为路径：SaveAsPath");
                return;
            }

            if (VoiceClip == null) return;
            // Export is refused while recording or playing back, but a paused recording may be
            // saved.
            if (VoiceClip.IsRecording || _playerStatus == Status.Play) return;
            string saveTarget = System.IO.Path.Combine(this.SaveAsPath, VoiceClip.ClipName);
            var converter = VoiceClip.Export(saveTarget);
            // The success flag is ignored: the path is forwarded to OnSaveFinish whatever the
            // outcome.
            converter.OnComplete += (ok, path) => {
                OnSaveFinish?.Invoke(path);
            };
            // State is reset straight away, before the export reports completion.
            ResetRecordStatus();
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                // The name is always stored, but it is copied to the recorder's clip only when it
                // is non-empty and both the recorder and its clip exist; otherwise the clip keeps
                // its previous name.
                if (!string.IsNullOrEmpty(_fileName))
                    if (Recorder != null && Recorder.VoiceClip != null)
                        Recorder.VoiceClip.ClipName = _fileName;

            }
        }

        public string SaveAsPath
        {
            get { return _saveAsPath; }
            set { _saveAsPath = value;}
        }

        void UpdateMicText()
        {
            var content = string.Empty;
            switch (_micStatus)
            {
                case Status.None:
                    content = "录音";
                    break;
                case Status.Play:
                    content = "暂停";
                    break;
                case Status.Pause:
                    content = "继续";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Relies on the record button having a Text child.
            BtnMic.GetComponentInChildren<UnityEngine.UI.Text>().text = content;
        }

        void OnBtnPlayer(bool on)
        {
            // The toggle's value is ignored; playback responds only when a recording is paused,
            // and each click then cycles None to Play, Play to Pause, and Pause back to Play.
            if (_micStatus == Status.None) return;
            if (_micStatus == Status.Play) return;
            switch (_playerStatus)
            {
                case Status.None:
                    _playerStatus = Status.Play;
                    OnPlayerStart();
                    break;
                case Status.Play:
                    _playerStatus = Status.Pause;
                    OnPlayerPause();
                    break;
                case Status.Pause:
                    _playerStatus = Status.Play;
                    OnPlayerPlay();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
        }

        void OnPlayerStart()
        {
            OnPlayerPlay();
        }
        public void OnPlayerPlay()
        {
            if (VoiceClip == null) return;
            // Unless beChanged is set, playback restarts from zero; since OnPlayerPause moves
            // PlayHead to Total, resuming after a pause also starts over.
            if (!beChanged)
                VoiceClip.PlayHead = 0f;
            VoiceClip.Play();
            BtnMic.interactable = false;
        }

        public void OnPlayerPause()
        {
            if (VoiceClip == null) return;
            VoiceClip.Pause();
            VoiceClip.PlayHead = VoiceClip.Total;
            BtnMic.interactable = true;
        }

        public void OnRecordButton()
        {
            interact = true;
            // interact is set even when the name check below fails, which stops CheckMic from
            // re-enabling the buttons.
            if (string.IsNullOrEmpty(FileName))
            {
                Debug.Log("未设置文件名");
                return;
            }
            if (VoiceClip == null) return;
            if (!VoiceClip.IsInitialized)
                VoiceClip.Start();
            // Recording cannot start or toggle while playback is running.
            if (_playerStatus == Status.Play) return;
            // Example: three presses from None go to Play (MicPlay, other buttons locked), then
            // Pause (MicPause, buttons unlocked), then Play again (MicPlay); the label then
            // follows the new state.
            switch (_micStatus)
            {
                case Status.None:
                    _micStatus = Status.Play;
                    OnMicStart();
                    break;
                case Status.Play:
                    _micStatus = Status.Pause;
                    OnMicPause();
                    break;
                case Status.Pause:
                    _micStatus = Status.Play;
                    OnMicRecord();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            UpdateMicText();
        }

        void OnMicStart()
        {
            OnMicRecord();
        }
        void OnMicRecord()
        {
            if (VoiceClip == null) return;
            VoiceClip.MicPlay();
            // Locks every other button so recording cannot overlap playback, deletion or export.
            BtnPlayer.interactable = false;
            Delete.interactable = false;
            Save.interactable = false;
            Confirm.interactable = false;

        }

        void OnMicPause()
        {
            if (VoiceClip == null) return;
            VoiceClip.MicPause();
            // Unlocks the other buttons; the record button itself stays usable throughout
            // recording.
            BtnPlayer.interactable = true;
            Delete.interactable = true;
            Save.interactable = true;
            Confirm.interactable = true;
        }

    }
}
