/*
 * Runtime behaviour for the recorder panel. Awake finds the panel's named children and makes sure
 * the storage and memo exist, held in static properties so every panel shares them.
 * OnDeviceSelected picks a device and either reuses the cached clip for it or creates one. Setting
 * Style shows or hides child groups to switch layouts, and StoragePath goes through the shared
 * storage.
 */
using UnityEngine;
using VoiceMomo;
using VoiceMomo.Common;
using VoiceMomo.Microphone;
using VoiceMomo.Storage;

namespace MeldeLor.UI
{
    public class VoiceRecorder : MonoBehaviour
    {
        GameObject visualView;
        GameObject timeLine;
        GameObject bottomTime;
        GameObject bottomTips;
        GameObject pureModeTime;
        GameObject pureModeMic;
        GameObject deleteButton;
        GameObject saveButton;

        /// <summary>
        /// Static, so one memo and one storage serve all instances. MemoInstance and
        /// StorageInstance create them only while they are still null.
        /// </summary>
        public static IVoiceMemo Memo { get; private set; }
        public static IVoiceStorage Storage { get; private set; }
        public IVoiceClip VoiceClip { get; private set; }
        /// <summary>
        /// Cache the last device name and clip across instances, so a later panel selecting the
        /// same device gets that clip back.
        /// </summary>
        static string LastVoiceClipName { get; set; } = string.Empty;
        static IVoiceClip LastVoiceClip { get; set; }

        private string _storagePath;
        
        private void Awake()
        {
            // References are found first, so the hierarchy built by VoiceRecordCreator must exist
            // when this component is added. Storage is created before Memo, and MemoInstance gives
            // the new memo that same storage.
            FindRefrence();
            Storage = StorageInstance();
            Memo = MemoInstance();
        }

        private static IVoiceMemo MemoInstance()
        {
            IMicrophones mircros = Microphones.Instance;
            if (Memo == null)
                Memo = new VoiceMemo(mircros,StorageInstance(),TranscribeDriver.Instance);

            return Memo;
        }

        private static IVoiceStorage StorageInstance()
        {
            if (Storage==null)
                Storage = new VoiceStorage(Application.persistentDataPath);

            return Storage;
        }

        private void FindRefrence()
        {
            visualView = transform.Find("VisualView").gameObject;
            timeLine = visualView.transform.Find("TimeLine").gameObject;
            bottomTime = transform.Find("Bottom/BottomTime").gameObject;
            bottomTips = transform.Find("Bottom/BottomTips").gameObject;
            pureModeTime = transform.Find("Bottom/PureModeTime").gameObject;
            pureModeMic = transform.Find("Bottom/PureModeMic").gameObject;
            deleteButton = transform.Find("Bottom/BottomOperate/Delete").gameObject;
            saveButton = transform.Find("Bottom/BottomOperate/Save").gameObject;
        }

        public void OnDeviceSelected(int index)
        {
            string[] devices = Memo.AvailableDevices;
            // An out-of-range index, which is any index when no device exists, only logs a warning
            // and leaves VoiceClip unchanged.
            if (index < 0 || index >= devices.Length)
            {
                Debug.LogWarning("Device not found at " + index);
                return;
            }

            var device = devices[index];

            // For the same device, End is called on the cached clip, which then becomes this
            // panel's clip. For a different device, a new clip is created and cached.
            if (LastVoiceClipName == device && LastVoiceClip != null)
            {
                LastVoiceClip.End();
                VoiceClip = LastVoiceClip;
            }
            else
            {
                VoiceClip = Memo.Create(device, 44100, 1);
                LastVoiceClipName = device;
                LastVoiceClip = VoiceClip;
            }
        }

        void OnDestroy()
        {
            // Ends the clip only while it is still the shared cached one. A panel holding an older
            // clip leaves that clip alone.
            if (VoiceClip == LastVoiceClip)
                VoiceClip?.End();
        }

        private RecordStyle _sytle = RecordStyle.Full;
        public RecordStyle Style
        {
            get { return _sytle; }
            set
            {
                _sytle = value;
                // Values other than the four listed are stored but change no visibility.
                switch (_sytle)
                {
                    case RecordStyle.Full:
                        FullSyle();
                        break;
                    case RecordStyle.Base:
                        BaseSytle();
                        break;
                    case RecordStyle.WithoutRule:
                        WithoutRuleStyle();
                        break;
                    case RecordStyle.Simply:
                        SimplyStyle();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Both read and write go through the shared storage, so a new path applies to every panel.
        /// _storagePath only keeps a copy.
        /// </summary>
        public string StoragePath
        {
            get { return StorageInstance().Path; }
            set
            {
                _storagePath = value;
                StorageInstance().Path =  _storagePath;
            }
        }

        

        private void FullSyle()
        {
            // Arguments run visual view, timeline, bottom time, bottom tips, pure-mode time,
            // pure-mode mic, delete, save. Full shows all but the two pure-mode parts, Base also
            // hides delete and save, and WithoutRule hides only the timeline of Full's set.
            ActiveGameObejct(true, true, true, true, false, false, true, true);
        }

        private void BaseSytle()
        {
            ActiveGameObejct(true, true, true, true, false, false, false, false);
        }

        private void WithoutRuleStyle()
        {
            ActiveGameObejct(true, false, true, true, false, false, true, true);
        }

        private void SimplyStyle()
        {
            // Simply is the only style that hides the visual view, main time and tips and shows
            // the pure-mode time and mic instead.
            ActiveGameObejct(false, true, false, false, true, true, true, true);
        }

        private void ActiveGameObejct(bool visualview,bool timeline,bool bottomtime,bool bottomtips,bool puremodetime,bool puremic,bool delete,bool save)
        {
            visualView.SetActive(visualview);
            timeLine.SetActive(timeline);
            bottomTime.SetActive(bottomtime);
            bottomTips.SetActive(bottomtips);
            pureModeTime.SetActive(puremodetime);
            pureModeMic.SetActive(puremic);
            deleteButton.SetActive(delete);
            saveButton.SetActive(save);
        }
        
    }
}
