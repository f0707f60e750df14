using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 录音时间线：按时间画出录音的音量条，移动播放头，并把时间写到面板的时间文本上
    /// </summary>
    public class VoiceTimeline : RecorderComponent
    {
        /// <summary>
        /// Seconds shown across the visual view; the ruler labels every second of them.
        /// </summary>
        public float DisplayTime = 10f;

        /// <summary>
        /// The whole second at the view's left edge. It moves on once the play head passes the
        /// view's right edge.
        /// </summary>
        public float StartTime { get; private set; }

        //每秒音量条数
        private const int BarsPerSecond = 8;

        private RectTransform _visual;
        private RectTransform _playHead;
        private RectTransform _prefab;
        private Text _time;
        private Text _pureTime;
        private Text _tips;
        private Text _pureTips;
        private PlayProgress _level;
        private readonly List<RectTransform> _bars = new List<RectTransform>();

        private void Awake()
        {
            _visual = transform.Find("VisualView/VoiceVisual") as RectTransform;
            _playHead = _visual.Find("PlayHead") as RectTransform;
            _prefab = _visual.Find("Prefab") as RectTransform;
            _time = transform.Find("Bottom/BottomTime/Time").GetComponent<Text>();
            _pureTime = transform.Find("Bottom/PureModeTime/Time").GetComponent<Text>();
            _tips = transform.Find("Bottom/BottomTips/Tips").GetComponent<Text>();
            _pureTips = transform.Find("Bottom/PureModeMic/Tips/Tips").GetComponent<Text>();
            _level = transform.Find("Bottom/PureModeMic/Mic/voiceSlider").GetComponent<PlayProgress>();
        }

        public void SetTips(string text)
        {
            _tips.text = text;
            _pureTips.text = text;
        }

        // After the frame's updates, so the clip has moved its head for this frame.
        private void LateUpdate()
        {
            RefreshLine();
        }

        /// <summary>
        /// Lays the view out for the play head's time (the end of the recording while it
        /// records).
        /// </summary>
        public void RefreshLine()
        {
            if (Recorder == null || VoiceClip == null)
                return;

            float time = VoiceClip.PlayHead;
            StartTime = Mathf.Max(0f, Mathf.Ceil(time - DisplayTime));
            float width = _visual.rect.width;
            _playHead.anchoredPosition = new Vector2((time - StartTime) / DisplayTime * width, _playHead.anchoredPosition.y);
            _time.text = TimeTool.GetTimer(time);
            _pureTime.text = _time.text;
            _level.Value = VoiceClip.IsRecording ? VoiceClip.GetLevel(time - 0.1f, 0.1f) * _level.MaxValue : 0f;

            // One bar per step of the recording in view, as high as its loudest sample.
            int count = Mathf.Max(0, Mathf.CeilToInt((Mathf.Min(VoiceClip.Total, StartTime + DisplayTime) - StartTime) * BarsPerSecond));
            for (int i = 0; i < Mathf.Max(count, _bars.Count); i++)
            {
                if (i == _bars.Count)
                {
                    _bars.Add(Instantiate(_prefab, _visual, false));
                    _playHead.SetAsLastSibling();
                }
                RectTransform bar = _bars[i];
                bar.gameObject.SetActive(i < count);
                float step = 1f / BarsPerSecond;
                float level = VoiceClip.GetLevel(StartTime + i * step, step);
                bar.anchoredPosition = new Vector2(i * step / DisplayTime * width, 0f);
                bar.sizeDelta = new Vector2(_prefab.sizeDelta.x, Mathf.Max(_prefab.sizeDelta.y, level * _visual.rect.height));
            }
        }
    }
}
