/*
 * Keeps the child named PlayHead as tall as this object's rect: when Unity reports a size change
 * that differs from the recorded one, the play head takes the new height and keeps its width.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace MeldeLor.UI
{
    /// <summary>
    /// 播放指针
    /// </summary>
    public class PlayHeadAdapt : UIBehaviour
    {
        //时间线挂载点
        private RectTransform Timeline;

        //播放头
        private RectTransform playHead;

        //记录初始宽高
        private float _width;
        private float _height;
        
        void Start()
        {
            Timeline = GetComponent<RectTransform>();
            playHead = transform.Find("PlayHead").GetComponent<RectTransform>();
        }


        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            // Size changes can arrive before Start caches the transforms, and those are skipped;
            // since the recorded size starts at zero, the first real change after Start still
            // applies.
            if (Timeline == null)
                return;

            if (System.Math.Abs(_width - Timeline.rect.width) > Mathf.Epsilon ||
                System.Math.Abs(_height - Timeline.rect.height) > Mathf.Epsilon)
            {
                //记录新值
                _width = Timeline.rect.width;
                _height = Timeline.rect.height;
                playHead.sizeDelta = new Vector2(playHead.sizeDelta.x, Timeline.rect.height);
            }
        }
    }
}
