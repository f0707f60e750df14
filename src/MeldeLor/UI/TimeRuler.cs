/*
 * Draws a time ruler: Start clones the Item template under VisualView/TimeLine into LineCount
 * evenly spaced ticks and makes every n-th tick taller and labelled, n being the ticks per second,
 * and Update rewrites the labels every frame from the VoiceTimeline's StartTime. When a size
 * change leaves the TimeLine rect at a new size, the ticks are spread over the new width, the
 * VoiceTimeline refreshes, and OnSizeChange gets the new width and height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 时间标尺
    /// </summary>
    public class TimeRuler:UIBehaviour
    {
        //时间管理器
        public VoiceTimeline timeLine;

        private readonly List<Text> _lineTextList = new List<Text>();
        private readonly List<TimeItem> _items = new List<TimeItem>();


        //时间线挂载点
        private RectTransform Timeline;
        //分割线预设
        private Image LinePrefab;
        //文本说明
        private Text startText;

        /// <summary>
        /// Tick count across the TimeLine width; together with DisplayTime it sets how many ticks
        /// make one second.
        /// </summary>
        public int LineCount = 80;

        //记录初始宽高
        private float _width;
        private float _height;
        
        public System.Action<float,float> OnSizeChange;

        List<RectTransform> _lines = new List<RectTransform>();

        void Start()
        {

            timeLine = GetComponent<VoiceTimeline>();
            Timeline = transform.Find("VisualView/TimeLine").GetComponent<RectTransform>();
            LinePrefab = Timeline.Find("Item").GetComponent<Image>();
            

            if (timeLine == null)
                return;

            _width = Timeline.rect.width;
            _height = Timeline.rect.height;

            InitLines();
            
        }
        
        void InitLines()
        {

            // Example: a width of 800 and 80 ticks give 10 units per tick, so tick i sits at x = i
            // * 10 and keeps the template's y.
            float xOffset = Timeline.rect.width / LineCount;

            for (int i = 0; i < LineCount; i++)
            {
                //添加线
                var line = Instantiate(LinePrefab).rectTransform;
                line.gameObject.SetActive(true);
                line.SetParent(Timeline, false);

                //添加位移
                line.anchoredPosition = new Vector2(i * xOffset, line.anchoredPosition.y);


                _lines.Add(line);

                InitRuler(i, 20);
            }

            RefreshText();
        }




        void RefreshRect()
        {
         
        }


     
        void InitRuler(int lineIndex,float labelledHeight)
        {
            RectTransform line = _lines[lineIndex];

            Vector2 size = line.sizeDelta;

            int i = lineIndex;

            i++;

            // Example: 80 ticks over a DisplayTime of 8 give 10, so (index + 1) is a multiple of
            // 10 at indices 9, 19 and so on up to 79, and those eight ticks get labelled.
            float ticksPerSecond = LineCount / timeLine.DisplayTime;
                     


            if (i % ticksPerSecond == 0)
            {
                // A labelled tick adds its Text and a new TimeItem at the same position in both
                // lists, which RefreshText relies on; other ticks keep the template's size.
                size.y = labelledHeight;
                _lineTextList.Add(line.GetComponentInChildren<Text>());
                _items.Add(line.gameObject.AddComponent<TimeItem>());
            }

            line.sizeDelta = size;
            
           
        }

        



        void RefreshText()
        {
            if(_items.Count>0)
            {
                // Labels run one second apart starting from StartTime + 1, so a StartTime of 65
                // gives 01:06, 01:07 and on.
                _items[0].Time = timeLine.StartTime+1;
                 
                for (int i = 1; i < _items.Count; ++i)
                {
                    _items[i].Time = _items[i - 1].Time + 1;
                }

                _lineTextList[0].text = TimeTool.GetTimers(_items[0].Time);
                for (int i = 0; i < _lineTextList.Count; ++i)
                {
                    _lineTextList[i].text = TimeTool.GetTimers(_items[i].Time);
                }
            }
            
        }

        void RefreshLinePos()
        {
            if (_lines.Count > 0)
            {
                float xOffset = Timeline.rect.width / LineCount;

                for (var i = 0; i < _lines.Count; ++i)
                {
                    _lines[i].anchoredPosition =
                        new Vector2(i * xOffset, -Timeline.rect.height /2);
                }
            }
        }
        
        private void Update()
        {

            RefreshText();
            
        }


        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            if (Timeline == null)
                return;

            // Only a real change from the recorded size repositions the ticks and notifies
            // listeners.
            if (Math.Abs(_width - Timeline.rect.width) > Mathf.Epsilon ||
                Math.Abs(_height - Timeline.rect.height) > Mathf.Epsilon)
            {
                //记录新值
                _width = Timeline.rect.width;
                _height = Timeline.rect.height;

                RefreshLinePos();

               //根据当前时间的持续时间调整
               timeLine?.RefreshLine();

                OnSizeChange?.Invoke(_width,_height);

            }
        }
    }
}
