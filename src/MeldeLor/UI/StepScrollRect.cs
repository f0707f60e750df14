/*
 * A ScrollRect that ignores wheel and drag input and instead eases its content toward
 * TargetPosition every frame. Setting a new target resets the animation clock. LateUpdate advances
 * the clock by Speed times the frame time, then lerps the content from where it is now by that
 * fraction.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    class StepScrollRect : ScrollRect
    {
        public float Speed = 1f;

        private float _animationTime = 0;
        private Vector2 _targetPosition = Vector2.zero;

        /// <summary>
        /// 目标锚点
        /// </summary>
        public Vector2 TargetPosition
        {
            get
            {
                return _targetPosition;
            }

            set
            {
                // An equal target leaves the clock alone, so reassigning it does not restart the
                // ease.
                if (_targetPosition == value)
                    return;

                _targetPosition = value;
                _animationTime = 0f;
            }
        }

        /// <summary>
        /// Empty overrides drop scroll-wheel and drag input, so only TargetPosition moves the
        /// content.
        /// </summary>
        public override void OnScroll(PointerEventData data)
        {

        }

        /// <summary>
        /// 不让工具自己拖自己
        /// </summary>
        /// <param name="eventData"></param>
        public override void OnBeginDrag(PointerEventData eventData)
        {
        }

        /// <summary>
        /// 不让工具自己拖自己
        /// </summary>
        /// <param name="eventData"></param>
        public override void OnDrag(PointerEventData eventData)
        {
        }

        /// <summary>
        /// 不让工具自己拖自己
        /// </summary>
        /// <param name="eventData"></param>
        public override void OnEndDrag(PointerEventData eventData)
        {
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();

            // With no content there is nothing to move, and the clock does not advance.
            if (content == null) return;

            _animationTime += Speed * Time.deltaTime;
            // Lerp clamps the fraction to 1, so the content lands exactly once the clock reaches
            // 1. Example: with Speed 1 at 60 fps, the first frame covers about 1.7% of the gap,
            // and the target is reached after about 60 frames.
            content.anchoredPosition = Vector2.Lerp(content.anchoredPosition, TargetPosition, _animationTime);
        }
    }
}
