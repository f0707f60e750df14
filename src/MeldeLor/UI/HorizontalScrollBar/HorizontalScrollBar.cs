/*
 * Keeps a scroll value between _minScrollValue and _maxScrollValue and shows it as the x position
 * of a handle inside a background rect; Start looks the parts up by child path. Dragging the
 * handle computes the value from the handle's position. Pressing the background pages toward the
 * pointer, the side buttons step one line, and the mouse wheel steps a quarter page while any part
 * is selected. Every path but dragging goes through SetScrollValue, which clamps the value, places
 * the handle and calls ScrollValueChangedObserver. Update compares the public fields with private
 * copies to re-apply outside edits, and starts a long-press coroutine once a press has lasted long
 * enough; the three press flags share one start time and one coroutine-started flag, which
 * pointer-up and pointer-exit reset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using UIFramework.ObjectStatus;

namespace MeldeLor.UI.HorizontalScrollBar
{
    /// <summary>
    /// Start and Update also run in the editor, so changes to the public fields in the Inspector
    /// reposition the handle without entering play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class HorizontalScrollBar : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public float _minScrollValue = 0;
        /// <summary>
        /// Each private copy lets Update detect a change to its public value made from outside, for
        /// example in the Inspector, and re-apply it through SetScrollValue.
        /// </summary>
        private float _minScrollValueCopy = 0;
        public float _maxScrollValue = 100;
        private float _maxScrollValueCopy = 100;
        public float _scrollValue = 0;
        private float _scrollValueCopy = 0;
        /// <summary>
        /// Public, but Start replaces both from the range and SetPageSize and SetLineSize replace
        /// them later, so Inspector values here do not survive Start.
        /// </summary>
        public float _pageSize = 10;
        public float _lineSize = 1;
        /// <summary>
        /// Always a quarter of the page size; it is set together with the page size in Start and
        /// SetPageSize.
        /// </summary>
        private float _mouseWheelSize = default;         //鼠标滚轮

        /// <summary>
        /// Invoked with the clamped value by SetScrollValue and with the computed value by OnDrag;
        /// if it is left null, nothing is notified.
        /// </summary>
        public Action<float> ScrollValueChangedObserver = default;        //滚动条值改变观察者

        private RectTransform _scrollHandler = null;
        /// <summary>
        /// Set only by OnBeginDrag and cleared by OnEndDrag; _pointerDownPos then holds the pointer
        /// position of the previous drag event, so each OnDrag moves the handle by a delta rather
        /// than from the press point.
        /// </summary>
        private bool _pointerDown = false;
        private Vector2 _pointerDownPos = Vector2.zero;

        private RectTransform _background = null;
        private RectTransform _leftButton = null;
        private RectTransform _rightButton = null;

        private const float LONG_PRESS_DURATION_THRESHOLD = 1;            //长按持续时长 秒

        /// <summary>
        /// Event sources for the background and the two buttons; the long-press coroutines read
        /// their PointerEventData when they start.
        /// </summary>
        private ObjectStatus _bgObjectStatus = null;
        private ObjectStatus _leftBtnObjectStatus = null;
        private ObjectStatus _rightBtnObjectStatus = null;
        /// <summary>
        /// If any of these four selection flags is true, Update applies mouse-wheel scrolling.
        /// </summary>
        private bool _scrollHandlerSelect = default;
        private bool _backgroundSelect = default;
        private bool _leftButtonSelect = default;
        private bool _rightButtonSelect = default;
        private bool _backgroundPointerDown = default;                   //背景按钮按下状态
        private bool _leftButtonPointerDown = default;                   //左按钮按下状态
        private bool _rightButtonPointerDown = default;                  //右按钮按下状态
        /// <summary>
        /// One start time is shared by all three press flags; each PointerDown handler writes it
        /// only when its own flag goes from false to true.
        /// </summary>
        private float _pointerDownTime = default;                        //按钮按下开始计时
        /// <summary>
        /// Lets Update start at most one long-press coroutine per press; pointer-up and
        /// pointer-exit clear it, and a running coroutine ends itself by checking its own press
        /// flag.
        /// </summary>
        private bool _longPressCoroutineStarted = default;               //当按住按钮不松手开始长按处理

        void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
        {
            _pointerDownPos = eventData.position;
            _pointerDown = true;
        }

        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            if (null == _background || null == _scrollHandler)
            {
                return;
            }

            // Only a drag whose press ray hit the handle moves it; drags that start on the
            // background or the buttons are ignored.
            if (false == _pointerDown || _scrollHandler.gameObject != eventData.pointerPressRaycast.gameObject)
            {
                return;
            }

            // With an empty or inverted range the handle stays where it is.
            if (_minScrollValue >= _maxScrollValue)
            {
                return;
            }

            // The clamp bounds treat anchoredPosition.x as the handle centre measured from the
            // background's left edge: with a 200-wide background and a 20-wide handle, the centre
            // stays within 10..190.
            Vector3 scrollHandlerPos = new Vector3(_scrollHandler.anchoredPosition.x + (eventData.position.x - _pointerDownPos.x), _scrollHandler.anchoredPosition.y, 0);
            scrollHandlerPos.x = Mathf.Clamp(scrollHandlerPos.x, _scrollHandler.rect.width * 0.5f, _background.rect.width - _scrollHandler.rect.width * 0.5f);

            _scrollHandler.anchoredPosition = scrollHandlerPos;
            // Rebasing on the current position makes the next OnDrag apply only the movement since
            // this event.
            _pointerDownPos = eventData.position;

            // Inverse of the mapping in SetScrollValue: in the same 200/20 layout with range
            // 0..100, a centre at 100 gives (100 − 10) / 180 = 0.5, so the value is 50. The value
            // is written directly, so Update sees its copy differ and runs SetScrollValue with it
            // on the next frame.
            _scrollValue = (_maxScrollValue - _minScrollValue) * ((_scrollHandler.anchoredPosition.x - _scrollHandler.rect.width * 0.5f) / (_background.rect.width - _scrollHandler.rect.width));
            _scrollValue += _minScrollValue;

            if (null != ScrollValueChangedObserver)
            {
                ScrollValueChangedObserver(_scrollValue);
            }
        }

        void IEndDragHandler.OnEndDrag(PointerEventData eventData)
        {
            _pointerDown = false;
        }

        void Start()
        {
            ObjectStatus tempStatus = null;

            //背景按钮
            _background = transform.Find("Background") as RectTransform;

            // Each child found must carry an ObjectStatus, and each button a Button, because the
            // GetComponent results are used without a null check.
            if (null != _background)
            {
                _bgObjectStatus = _background.GetComponent<ObjectStatus>();

                _bgObjectStatus.OnPointerDwon.AddListener(BackgroundPointerDown);
                // The first of these listeners records the press time and the second scrolls one
                // page at once, so a click steps once and a held press later repeats.
                _bgObjectStatus.OnPointerDwon.AddListener(ScrollAPage);
                _bgObjectStatus.OnPointerUp.AddListener(BackgroundPointerUp);
                _bgObjectStatus.OnPointerExit.AddListener(BackgroundPointerExit);

                _bgObjectStatus.OnSelect.AddListener(BackgroundSelect);
                _bgObjectStatus.OnDeselect.AddListener(BackgroundDeselect);
            }

            //滚动条手柄
            _scrollHandler = transform.Find("Background/ScrollHandler") as RectTransform;

            // The handle only reports selection here, so the wheel works while it is selected;
            // dragging the handle reaches OnDrag on this component.
            if (null != _scrollHandler)
            {
                tempStatus = _scrollHandler.GetComponent<ObjectStatus>();
                tempStatus.OnSelect.AddListener(ScrollHandlerSelect);
                tempStatus.OnDeselect.AddListener(ScrollHandlerDeselect);
            }

            //左按钮
            _leftButton = transform.Find("LeftButton") as RectTransform;

            if (null != _leftButton)
            {
                // A click steps one line; holding the button also starts repeated line steps
                // through the ObjectStatus listeners below.
                _leftButton.GetComponent<Button>().onClick.AddListener(ScrollLeftALine);
                _leftBtnObjectStatus = _leftButton.GetComponent<ObjectStatus>();

                _leftBtnObjectStatus.OnPointerDwon.AddListener(LeftButtonPointerDown);
                _leftBtnObjectStatus.OnPointerUp.AddListener(LeftButtonPointerUp);
                _leftBtnObjectStatus.OnPointerExit.AddListener(LeftButtonPointerExit);

                _leftBtnObjectStatus.OnSelect.AddListener(LeftButtonSelect);
                _leftBtnObjectStatus.OnDeselect.AddListener(LeftButtonDeselect);
            }

            //右按钮
            _rightButton = transform.Find("RightButton") as RectTransform;

            if (null != _rightButton)
            {
                _rightButton.GetComponent<Button>().onClick.AddListener(ScrollRightALine);
                _rightBtnObjectStatus = _rightButton.GetComponent<ObjectStatus>();

                _rightBtnObjectStatus.OnPointerDwon.AddListener(RightButtonPointerDown);
                _rightBtnObjectStatus.OnPointerUp.AddListener(RightButtonPointerUp);
                _rightBtnObjectStatus.OnPointerExit.AddListener(RightButtonPointerExit);

                _rightBtnObjectStatus.OnSelect.AddListener(RightButtonSelect);
                _rightBtnObjectStatus.OnDeselect.AddListener(RightButtonDeselect);
            }

            float valueRange = _maxScrollValue - _minScrollValue;
            _pageSize = valueRange / 10;
            _lineSize = valueRange / 100;
            _mouseWheelSize = _pageSize * 0.25f;

            // Clamps the initial value, places the handle and notifies the observer; if Background
            // or its ScrollHandler was not found, it returns without effect.
            SetScrollValue(_scrollValue);
        }

        void Update()
        {
            // SetScrollValue never updates the copies, so each value change from any path,
            // including OnDrag and SetScrollRange, is applied once more here on the next frame;
            // changes to the range fields re-clamp the current value in the same way.
            if (_scrollValueCopy != _scrollValue)
            {
                _scrollValueCopy = _scrollValue;
                SetScrollValue(_scrollValue);
            }

            if (_minScrollValueCopy != _minScrollValue)
            {
                _minScrollValueCopy = _minScrollValue;
                SetScrollValue(_scrollValue);
            }

            if (_maxScrollValueCopy != _maxScrollValue)
            {
                _maxScrollValueCopy = _maxScrollValue;
                SetScrollValue(_scrollValue);
            }

            // A press held for LONG_PRESS_DURATION_THRESHOLD seconds starts a repeating coroutine;
            // _longPressCoroutineStarted stays true until pointer-up or exit, so only one
            // coroutine starts per press.
            if (_backgroundPointerDown && Time.time - _pointerDownTime >= LONG_PRESS_DURATION_THRESHOLD)
            {
                if (false == _longPressCoroutineStarted)
                {
                    _longPressCoroutineStarted = true;
                    // The coroutine receives the PointerEventData that ObjectStatus holds at this
                    // moment and reads its enterEventCamera.
                    StartCoroutine(LongPressScrollAPage(_bgObjectStatus.PointerEventData));
                }
            }

            if (_leftButtonPointerDown && Time.time - _pointerDownTime >= LONG_PRESS_DURATION_THRESHOLD)
            {
                if (false == _longPressCoroutineStarted)
                {
                    _longPressCoroutineStarted = true;
                    StartCoroutine(LongPressScrollLeftALine(_leftBtnObjectStatus.PointerEventData));
                }
            }

            if (_rightButtonPointerDown && Time.time - _pointerDownTime >= LONG_PRESS_DURATION_THRESHOLD)
            {
                if (false == _longPressCoroutineStarted)
                {
                    _longPressCoroutineStarted = true;
                    StartCoroutine(LongPressScrollRightALine(_rightBtnObjectStatus.PointerEventData));
                }
            }

            // A positive wheel axis moves toward the minimum and a negative one toward the
            // maximum, by one wheel step for every frame in which the axis is nonzero.
            if (_backgroundSelect || _scrollHandlerSelect || _leftButtonSelect || _rightButtonSelect)
            {
                if (Input.GetAxisRaw("Mouse ScrollWheel") > 0)
                {
                    SetScrollValue(_scrollValue - _mouseWheelSize);
                }
                else if (Input.GetAxisRaw("Mouse ScrollWheel") < 0)
                {
                    SetScrollValue(_scrollValue + _mouseWheelSize);
                }
            }
        }

        /// <summary>
        /// Removes every listener on these events, including any added by other code, so the
        /// children stop calling into this destroyed component.
        /// </summary>
        void OnDestroy()
        {
            ObjectStatus tempStatus = null;

            if (null != _background)
            {
                // The background may have no Button, hence the conditional call; the other lookups
                // expect their components to be present.
                _background.GetComponent<Button>()?.onClick.RemoveAllListeners();
                tempStatus = _background.GetComponent<ObjectStatus>();
                tempStatus.OnPointerDwon.RemoveAllListeners();
                tempStatus.OnPointerUp.RemoveAllListeners();
                tempStatus.OnPointerExit.RemoveAllListeners();
                tempStatus.OnSelect.RemoveAllListeners();
                tempStatus.OnDeselect.RemoveAllListeners();
            }

            if (null != _scrollHandler)
            {
                tempStatus = _scrollHandler.GetComponent<ObjectStatus>();
                tempStatus.OnSelect.RemoveAllListeners();
                tempStatus.OnDeselect.RemoveAllListeners();
            }

            if (null != _leftButton)
            {
                _leftButton.GetComponent<Button>().onClick.RemoveAllListeners();
                tempStatus = _leftButton.GetComponent<ObjectStatus>();
                tempStatus.OnPointerDwon.RemoveAllListeners();
                tempStatus.OnPointerUp.RemoveAllListeners();
                tempStatus.OnPointerExit.RemoveAllListeners();
                tempStatus.OnSelect.RemoveAllListeners();
                tempStatus.OnDeselect.RemoveAllListeners();
            }

            if (null != _rightButton)
            {
                _rightButton.GetComponent<Button>().onClick.RemoveAllListeners();
                tempStatus = _rightButton.GetComponent<ObjectStatus>();
                tempStatus.OnPointerDwon.RemoveAllListeners();
                tempStatus.OnPointerUp.RemoveAllListeners();
                tempStatus.OnPointerExit.RemoveAllListeners();
                tempStatus.OnSelect.RemoveAllListeners();
                tempStatus.OnDeselect.RemoveAllListeners();
            }
        }

        /// <summary>
        /// 设置滚动范围
        /// </summary>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public int SetScrollRange(float minValue, float maxValue)
        {
            // Returns 0 on success, 1 if min is not below max, and 2 if min is negative or max is
            // not positive; on either failure nothing changes.
            if (minValue >= maxValue)
            {
                return 1;
            }

            if (minValue < 0 || maxValue <= 0)
            {
                return 2;
            }

            // Keeps the value at the same relative position: 25 in 0..100 is 25%, so in a new
            // range of 0..200 it becomes 50. Page, line and wheel sizes are not recomputed for the
            // new range.
            float percent = (_scrollValue - _minScrollValue) / (_maxScrollValue - _minScrollValue);
            _minScrollValue = minValue;
            _maxScrollValue = maxValue;
            _scrollValue = (_maxScrollValue - _minScrollValue) * percent + _minScrollValue;
            SetScrollValue(_scrollValue);
            return 0;
        }

        /// <summary>
        /// 设置滚动条值
        /// </summary>
        /// <param name="scrollValue"></param>
        /// <returns></returns>
        private int SetScrollValue(float scrollValue)
        {
            // Returns 4 before Start has found Background and its ScrollHandler, 2 for an empty or
            // inverted range, and 0 otherwise.
            if (null == _background || null == _scrollHandler)
            {
                return 4;
            }

            // The value is stored and clamped before the range check, so a return of 2 still
            // changes _scrollValue but moves no handle and notifies no one; for example, min 10,
            // max 0 and value 5 give 10.
            _scrollValue = scrollValue;

            if (_scrollValue < _minScrollValue)
            {
                _scrollValue = _minScrollValue;
            }
            else if (_scrollValue > _maxScrollValue)
            {
                _scrollValue = _maxScrollValue;
            }

            if (_minScrollValue >= _maxScrollValue)
            {
                return 2;
            }

            // Handle centre = half the handle width plus the free track width times the value's
            // fraction of the range: background 200, handle 20, range 0..100 and value 25 give 10
            // + 180 × 0.25 = 55.
            float scrollHandlerPos = _scrollHandler.rect.width * 0.5f + (_background.rect.width - _scrollHandler.rect.width) * ((_scrollValue - _minScrollValue) / (_maxScrollValue - _minScrollValue));
            _scrollHandler.anchoredPosition = new Vector3(scrollHandlerPos, _scrollHandler.anchoredPosition.y, 0);

            if (null != ScrollValueChangedObserver)
            {
                ScrollValueChangedObserver(_scrollValue);
            }

            return 0;
        }

        /// <summary>
        /// 设置翻页大小
        /// </summary>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public int SetPageSize(float pageSize)
        {
            // A negative size returns 1 and changes nothing; zero is accepted and makes page and
            // wheel steps do nothing.
            if (pageSize < 0)
            {
                return 1;
            }

            _pageSize = pageSize;
            _mouseWheelSize = _pageSize * 0.25f;
            return 0;
        }

        /// <summary>
        /// 设置单行滚动大小
        /// </summary>
        /// <param name="lineSize"></param>
        /// <returns></returns>
        public int SetLineSize(float lineSize)
        {
            // A negative size returns 1; zero is accepted, and line clicks and long presses then
            // leave the value unchanged.
            if (lineSize < 0)
            {
                return 1;
            }

            _lineSize = lineSize;
            return 0;
        }

        /// <summary>
        /// 滚动一页
        /// </summary>
        /// <param name="eventData"></param>
        private void ScrollAPage(PointerEventData eventData)
        {
            // Pages toward the pointer by comparing the current mouse x with the handle centre in
            // screen space: left of it steps one page down, otherwise (including equal) one page
            // up, and SetScrollValue clamps at the ends.
            if (null == _scrollHandler)
            {
                return;
            }

            if (_minScrollValue >= _maxScrollValue)
            {
                return;
            }

            // enterEventCamera is null for a screen-space overlay canvas, and WorldToScreenPoint
            // then uses the world position as the screen position.
            Camera tempCamera = (null == eventData.enterEventCamera ? null : eventData.enterEventCamera);
            Vector3 screenPos = RectTransformUtility.WorldToScreenPoint(tempCamera, _scrollHandler.position);
            // The pointer is read from Input.mousePosition at call time rather than from
            // eventData.position.
            Vector3 mousePos = Input.mousePosition;

            float scrollValue = 0;

            if (mousePos.x < screenPos.x)
            {
                scrollValue = _scrollValue - _pageSize;
            }
            else
            {
                scrollValue = _scrollValue + _pageSize;
            }

            SetScrollValue(scrollValue);
        }

        /// <summary>
        /// 向左翻一行
        /// </summary>
        private void ScrollLeftALine()
        {
            // Steps by _lineSize toward the minimum; because SetScrollValue clamps, further steps
            // at the end leave the value at the minimum.
            if (_minScrollValue >= _maxScrollValue)
            {
                return;
            }

            float scrollValue = _scrollValue - _lineSize;
            SetScrollValue(scrollValue);
        }

        /// <summary>
        /// 向右翻一行
        /// </summary>
        private void ScrollRightALine()
        {
            // Mirror of the left step, clamped at the maximum.
            if (_minScrollValue >= _maxScrollValue)
            {
                return;
            }

            float scrollValue = _scrollValue + _lineSize;
            SetScrollValue(scrollValue);
        }

        /// <summary>
        /// 背景按钮选中
        /// </summary>
        private void BackgroundSelect()
        {
            // Selection flags only gate the mouse wheel in Update.
            _backgroundSelect = true;
        }

        /// <summary>
        /// 背景按钮取消选中
        /// </summary>
        private void BackgroundDeselect()
        {
            _backgroundSelect = false;
        }

        /// <summary>
        /// 背景按钮按下
        /// </summary>
        private void BackgroundPointerDown(PointerEventData eventData)
        {
            // Repeated down events while already pressed keep the original start time, so they do
            // not delay the long press.
            if (false == _backgroundPointerDown)
            {
                _pointerDownTime = Time.time;
            }

            _backgroundPointerDown = true;
        }

        /// <summary>
        /// 背景按钮抬起
        /// </summary>
        private void BackgroundPointerUp()
        {
            // Exit also ends the press, so moving off the background stops paging even while the
            // button is held; a running coroutine ends at its next check of
            // _backgroundPointerDown.
            _backgroundPointerDown = false;
            _longPressCoroutineStarted = false;
        }

        /// <summary>
        /// 背景按钮脱离范围
        /// </summary>
        private void BackgroundPointerExit()
        {
            _backgroundPointerDown = false;
            _longPressCoroutineStarted = false;
        }

        /// <summary>
        /// 滚动条手柄选中
        /// </summary>
        private void ScrollHandlerSelect()
        {
            _scrollHandlerSelect = true;
        }

        /// <summary>
        /// 滚动条手柄取消选中
        /// </summary>
        private void ScrollHandlerDeselect()
        {
            _scrollHandlerSelect = false;
        }

        /// <summary>
        /// 左按钮选中
        /// </summary>
        private void LeftButtonSelect()
        {
            _leftButtonSelect = true;
        }

        /// <summary>
        /// 左按钮取消选中
        /// </summary>
        private void LeftButtonDeselect()
        {
            _leftButtonSelect = false;
        }

        /// <summary>
        /// 左按钮按下
        /// </summary>
        private void LeftButtonPointerDown(PointerEventData eventData)
        {
            // Same timing rule as BackgroundPointerDown, on the shared _pointerDownTime.
            if(false == _leftButtonPointerDown)
            {
                _pointerDownTime = Time.time;
            }

            _leftButtonPointerDown = true;
        }

        /// <summary>
        /// 左按钮抬起
        /// </summary>
        private void LeftButtonPointerUp()
        {
            // Clearing the shared started flag lets the next press on any part start its own
            // long-press coroutine.
            _leftButtonPointerDown = false;
            _longPressCoroutineStarted = false;
        }

        /// <summary>
        /// 左按钮脱离范围
        /// </summary>
        private void LeftButtonPointerExit()
        {
            _leftButtonPointerDown = false;
            _longPressCoroutineStarted = false;
        }

        /// <summary>
        /// 右按钮选中
        /// </summary>
        private void RightButtonSelect()
        {
            _rightButtonSelect = true;
        }

        /// <summary>
        /// 右按钮取消选中
        /// </summary>
        private void RightButtonDeselect()
        {
            _rightButtonSelect = false;
        }

        /// <summary>
        /// 右按钮按下
        /// </summary>
        private void RightButtonPointerDown(PointerEventData eventData)
        {
            // Same timing rule for the right button.
            if (false == _rightButtonPointerDown)
            {
                _pointerDownTime = Time.time;
            }

            _rightButtonPointerDown = true;
        }

        /// <summary>
        /// 右按钮抬起
        /// </summary>
        private void RightButtonPointerUp()
        {
            // Up and exit both end the right-button press and its repeat.
            _rightButtonPointerDown = false;
            _longPressCoroutineStarted = false;
        }

        /// <summary>
        /// 右按钮脱离范围
        /// </summary>
        private void RightButtonPointerExit()
        {
            _rightButtonPointerDown = false;
            _longPressCoroutineStarted = false;
        }

        /// <summary>
        /// 长按背景按钮连续滚动
        /// </summary>
        /// <returns></returns>
        private IEnumerator LongPressScrollAPage(PointerEventData eventData)
        {
            // Direction is fixed by the mouse x at coroutine start relative to the handle centre;
            // it then pages every 0.125 s until the handle centre passes that x or the press ends.
            // If the end of the bar comes first, ScrollAPage keeps being called, leaving the value
            // at the end, until release.
            Camera tempCamera = (null == eventData.enterEventCamera ? null : eventData.enterEventCamera);
            Vector3 screenPos = RectTransformUtility.WorldToScreenPoint(tempCamera, _scrollHandler.position);
            // Captured once, so moving the pointer while holding does not change where paging
            // stops.
            Vector3 pointerDownPos = Input.mousePosition;
            WaitForSeconds waitInterval = new WaitForSeconds(0.125f);

            //向左翻页
            if (pointerDownPos.x < screenPos.x)
            {
                while (screenPos.x > pointerDownPos.x)
                {
                    if (false == _backgroundPointerDown)
                    {
                        yield break;
                    }

                    ScrollAPage(eventData);
                    yield return waitInterval;
                    // Re-reading the handle's screen position after the wait lets the loop
                    // condition see the page just applied.
                    screenPos = RectTransformUtility.WorldToScreenPoint(tempCamera, _scrollHandler.position);
                }
            }
            
            //向右翻页
            else
            {
                while (screenPos.x < pointerDownPos.x)
                {
                    if (false == _backgroundPointerDown)
                    {
                        yield break;
                    }

                    ScrollAPage(eventData);
                    yield return waitInterval;
                    screenPos = RectTransformUtility.WorldToScreenPoint(tempCamera, _scrollHandler.position);
                }
            }
        }

        /// <summary>
        /// 长按向左按钮连续滚动
        /// </summary>
        /// <returns></returns>
        private IEnumerator LongPressScrollLeftALine(PointerEventData eventData)
        {
            // Steps one line left every 0.125 s while the handle centre is right of the mouse x
            // captured at start and the left button stays pressed.
            Camera tempCamera = (null == eventData.enterEventCamera ? null : eventData.enterEventCamera);
            Vector3 screenPos = RectTransformUtility.WorldToScreenPoint(tempCamera, _scrollHandler.position);
            Vector3 pointerDownPos = Input.mousePosition;
            WaitForSeconds waitInterval = new WaitForSeconds(0.125f);

            //向左翻行
            while (screenPos.x > pointerDownPos.x)
            {
                if (false == _leftButtonPointerDown)
                {
                    yield break;
                }

                ScrollLeftALine();
                yield return waitInterval;
                screenPos = RectTransformUtility.WorldToScreenPoint(tempCamera, _scrollHandler.position);
            }
        }

        /// <summary>
        /// 长按向右按钮连续滚动
        /// </summary>
        /// <returns></returns>
        private IEnumerator LongPressScrollRightALine(PointerEventData eventData)
        {
            // Mirror of the left version: steps right while the handle centre is left of the
            // starting mouse x and the right button stays pressed.
            Camera tempCamera = (null == eventData.enterEventCamera ? null : eventData.enterEventCamera);
            Vector3 screenPos = RectTransformUtility.WorldToScreenPoint(tempCamera, _scrollHandler.position);
            Vector3 pointerDownPos = Input.mousePosition;
            WaitForSeconds waitInterval = new WaitForSeconds(0.125f);

            //向右翻行
            while (screenPos.x < pointerDownPos.x)
            {
                if (false == _rightButtonPointerDown)
                {
                    yield break;
                }

                ScrollRightALine();
                yield return waitInterval;
                screenPos = RectTransformUtility.WorldToScreenPoint(tempCamera, _scrollHandler.position);
            }
        }
    }
}
