/*
 * A Unity image viewer panel that shows one sprite at a time from a list, with a name label, an
 * "n/total" counter, previous/next buttons, a zoom slider and a thumbnail strip. Awake finds every
 * child part by fixed path, and Start wires the toggles, buttons and slider. Setting ImageMode
 * switches between a normal layout with a 200x150 image and a full-screen layout where the image
 * spans the panel's width and the toolbar hides after a delay. The zoom slider scales the image
 * from a base size that each mode switch replaces, and dragging is enabled only while the zoomed
 * image is larger than the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MeldeLor.UI
{
	public class Album : MonoBehaviour
	{
		AlbumThumbScrollview _thumbView;
		Drag _dragComp;
		/// <summary>
		/// Base size that the slider multiplies: captured in Start, then overwritten by
		/// RefreshContentSize on every mode switch.
		/// </summary>
		float _contentImageSizedeltaX;
		float _contentImageSizedeltaY;
		private Transform thumbTr;

		/// <summary>
		/// Replacing the list shows its first sprite with the counter at "1/N"; the thumbnail strip
		/// is rebuilt only when the list toggle is turned on.
		/// </summary>
		public List<Sprite> ThumbSprites {
			get {
				return _thumbSprites;
			}
			set {
				_thumbSprites = value;
				// Assigning an empty list leaves the previous image, name and counter on screen.
				if (ThumbSprites.Count > 0) {
					_currentIndex = 0;
					_contentImage.sprite = ThumbSprites [0];
					RefreshSpriteName (ThumbSprites [0].name);
					_contentImage.preserveAspect = true;
					SetNumText (_currentIndex);
				}
			}
		}

        /// <summary>
        /// The layout is reapplied on every assignment, even when the mode is unchanged.
        /// </summary>
        public AlbumImageMode ImageMode
        {
            get
            { 
                return _imageMode; 
            }
            set
            {
                _imageMode = value;
                switch (_imageMode)
                {
                    case AlbumImageMode.Normal:
                        NormalMode();
                        break;
                    case AlbumImageMode.FullScreen:
                        FullScreenMode();
                        break;                 
                }
            }
        }

		/// <summary>
		/// Only the middle part's height changes and its width is kept; ImageMax reads this height
		/// to size the full-screen image.
		/// </summary>
		public int ContentImageHeight {
			get {
				return _contentImageHeight;
			}
			set {
				_contentImageHeight = value;
				RectTransform rect = _middlePart.GetComponent<RectTransform> ();
				rect.sizeDelta = new Vector2 (rect.sizeDelta.x, _contentImageHeight);
			}
		}

		public string TitleString {
			get {
				return _titleString;
			}
			set {
				_titleString = value;
				_titleText.text = _titleString;
			}
		}

		public string NumString {
			get {
				return _numString;
			}
			set {
				_numString = value;
				_numText.text = _numString;
			}
		}

        /// <summary>
        /// Stopping coroutines cancels a pending toolbar hide; the 200x150 size also becomes the
        /// slider's new base, but the slider value itself is not reset here.
        /// </summary>
        private void NormalMode()
        {
      
            StopAllCoroutines();
            SetMiddleContent(true);           
            SetContentImageSize(new Vector2(200, 150));
            RefreshContentSize(200, 150);  
            _fullScreenToggle.transform.Find("Background").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
         
        }

        /// <summary>
        /// The toolbar hides after _timeToHide seconds unless the coroutine is stopped first.
        /// </summary>
        IEnumerator WaitForHideToolbar()
        {
            yield return new WaitForSeconds(_timeToHide);
            HideToolbar();
        }
        /// <summary>
        /// The image is sized before the timer starts, and any running countdown is stopped so that
        /// only one is active.
        /// </summary>
        private void FullScreenMode()
        {
            ImageMax();           
            StopAllCoroutines();
            StartCoroutine(WaitForHideToolbar());
        }
        /// <summary>
        /// Setting isOn fires the toggle's listener if it was on, and OnListToggle(false) is also
        /// called directly so the thumbnail strip hides even when the toggle was already off.
        /// </summary>
        void HideToolbar()
        {
            _listToggle.isOn = false;
            OnListToggle(false);
            SetMiddleContent(false);
        }

        /// <summary>
        /// Every call restarts the countdown, so repeated clicks keep the toolbar visible.
        /// </summary>
        void ShowToolbar()
        {
            StopAllCoroutines();
            SetMiddleContent(true);
            StartCoroutine(WaitForHideToolbar());
        }

        /// <summary>
        /// A slider value of 0 means a scale factor of 1, so zoom resets before the new base is
        /// stored. For example, a panel 800 wide with a middle height of 250 gives an 800x250
        /// image. Alpha 0 makes the full-screen toggle's background transparent.
        /// </summary>
        void ImageMax()
        {
            _slider.GetComponent<Slider>().value = 0;
            RectTransform parentRect = transform.GetComponent<RectTransform>();
            RectTransform imageRect = _middlePart.GetComponent<RectTransform>();
            SetContentImageSize(new Vector2(parentRect.sizeDelta.x, imageRect.sizeDelta.y));
            RefreshContentSize(parentRect.sizeDelta.x, imageRect.sizeDelta.y);
            _fullScreenToggle.transform.Find("Background").GetComponent<Image>().color = new Color32(255, 255, 255, 0);
        }
        /// <summary>
        /// Zeroing anchoredPosition re-centers an image that was moved by dragging.
        /// </summary>
        void SetContentImageSize(Vector2 size)
        {
            RectTransform rect = _contentImage.GetComponent<RectTransform>();
            rect.sizeDelta = size;
            rect.anchoredPosition = Vector2.zero;
        }

        /// <summary>
        /// The thumbnail part is not included here; HideToolbar hides it through the list toggle.
        /// </summary>
        void SetMiddleContent(bool show)
        {
            _titlePart.SetActive(show);
            _bottomPart.SetActive(show);
            _middleRightbtn.SetActive(show);
            _midleLeftbtn.SetActive(show);
            _picName.SetActive(show);
        }
        /// <summary>
        /// Items for the current sprites are added each time the list opens.
        /// </summary>
        void RefreshThumb()
		{
			_thumbView = GetComponentInChildren<AlbumThumbScrollview>();
			_thumbView.AddItems (ThumbSprites);
			RegistThumbviewBtns (_thumbView.Items);
		}

		/// <summary>
		/// k is copied per iteration so each listener captures its own index; the shared loop
		/// variable would end at data.Count. The jump target comes from the item's ThumbItem.Index,
		/// not from its position in the list.
		/// </summary>
		void RegistThumbviewBtns(IList<Button> data)
		{
			for (int i = 0; i < data.Count; i++) {
				int k = i;
				data [i].onClick.AddListener (delegate {
					JumpToTargetImage (data [k].GetComponent<ThumbItem> ().Index);
				});
			}
		}

		/// <summary>
		/// index must lie within ThumbSprites, because it is used without a range check.
		/// </summary>
		public void JumpToTargetImage(int index)
		{
			_currentIndex = index;
			_contentImage.sprite = ThumbSprites [index];
			RefreshSpriteName (ThumbSprites [index].name);
			SetNumText (index);            
		}

		/// <summary>
		/// Shows a 1-based position: index 0 of 5 sprites gives "1/5".
		/// </summary>
		void SetNumText(int current)
		{
			NumString = (current + 1) + "/" + ThumbSprites.Count;
		}

		void RefreshSpriteName(string name)
		{
			_picNameText.text = name;
		}

		/// <summary>
		/// Clamps at the last sprite instead of wrapping: with 5 sprites and index 4, the index
		/// stays 4 and the same image is shown again.
		/// </summary>
		public void NextImage()
		{
			if (!(ThumbSprites.Count > 0))
				return;
			
			if (_currentIndex < ThumbSprites.Count - 1)
				_currentIndex++;
			
			_contentImage.sprite = ThumbSprites [_currentIndex];
			RefreshSpriteName (_contentImage.sprite.name);
			SetNumText (_currentIndex);
		}

		/// <summary>
		/// Clamps at index 0 instead of wrapping to the end.
		/// </summary>
		public void PreImage()
		{
			if (!(ThumbSprites.Count > 0))
				return;

			if (_currentIndex > 0)
				_currentIndex--;

			_contentImage.sprite = ThumbSprites [_currentIndex];
			RefreshSpriteName (_contentImage.sprite.name);
			SetNumText (_currentIndex);
		}
		void Awake()
		{            
			Init();            
		}
		/// <summary>
		/// Every lookup relies on fixed child names; if a child is absent, Find returns null and
		/// the next member access throws.
		/// </summary>
		void Init()
		{
			PartRef();
			_thumbView = GetComponentInChildren<AlbumThumbScrollview>();
            thumbTr = _thumbPart.transform;
            _titleText = _titlePart.transform.Find("TitleText").GetComponent<Text>();
			_numText = _titlePart.transform.Find("NumText").GetComponent<Text>();
			_picName = _middlePart.transform.Find ("PicName").gameObject;
			_midleLeftbtn = _middlePart.transform.Find ("LeftButton").gameObject;
			_middleRightbtn = _middlePart.transform.Find ("RightButton").gameObject;
			_picNameText = _picName.transform.Find ("Text").GetComponent<Text>();
            _scaleToggle = _bottomPart.transform.Find("Right/Scale").GetComponent<Toggle>();
            _slider = _scaleToggle.transform.Find("Slider");
            _favToggle = _bottomPart.transform.Find("Left/Fav").GetComponent<Toggle>();
            _appreToggle = _bottomPart.transform.Find("Left/Appre").GetComponent<Toggle>();
            _listToggle = _bottomPart.transform.Find("Right/List").GetComponent<Toggle>();
            _fullScreenToggle = _bottomPart.transform.Find("Right/Full").GetComponent<Toggle>();
            _contentImage = _middlePart.transform.Find("ContentImage").GetComponent<Image>();
            _comtentImageRect = _contentImage.GetComponent<RectTransform>();
			_contentLeft = _middlePart.transform.Find("LeftButton").GetComponent<Button>();
			_contentRight = _middlePart.transform.Find("RightButton").GetComponent<Button>();
			_dragComp = _contentImage.GetComponentInChildren<Drag> ();
		}

		/// <summary>
		/// These accessors repeat the Find call on each use instead of returning the cached fields.
		/// </summary>
		public Toggle GetAppreToggle()
		{
			return _bottomPart.transform.Find("Left/Appre").GetComponent<Toggle>();
		}

		public Toggle GetFavToggle()
		{
			return _bottomPart.transform.Find("Left/Fav").GetComponent<Toggle>();
		}
		public Button GetColoseButton()
		{
			return _titlePart.transform.Find ("Close").GetComponent<Button> ();
		}
		public Button GetDownLoadButton()
		{
			return _bottomPart.transform.Find ("Mid/Download").GetComponent<Button> ();
		}
		public Button GetQuoteButton()
		{
			return _bottomPart.transform.Find ("Mid/Quote").GetComponent<Button> ();
		}
		void PartRef()
		{
			_titlePart = transform.Find("Title").gameObject;
			_bottomPart = transform.Find("Bottom").gameObject;
			_middlePart = transform.Find("Middle").gameObject;
            _thumbPart = transform.Find("Thumb").gameObject;
        }
		/// <summary>
		/// Dragging starts disabled and turns on only once zoom makes the image larger than the
		/// panel. The image's size at this point becomes the first zoom base.
		/// </summary>
		void Start()
		{          
			_dragComp.enabled = false;
			_scaleToggle.onValueChanged.AddListener(delegate(bool on){OnScaleToggle(on);});
            _listToggle.onValueChanged.AddListener(delegate(bool on){OnListToggle(on);});
			_fullScreenToggle.onValueChanged.AddListener(delegate(bool on){OnFullToggle(on);});
			_contentLeft.onClick.AddListener ( PreImage);
			_contentRight.onClick.AddListener (NextImage);
			_slider.GetComponent<Slider>().onValueChanged.AddListener(delegate(float onValueChange) { OnSliderValueChange(onValueChange); });
			_contentImageSizedeltaX = _comtentImageRect.sizeDelta.x;
			_contentImageSizedeltaY = _comtentImageRect.sizeDelta.y;
		}



        /// <summary>
        /// The slider value is offset by 1, so 0 means the base size. For example, a 200x150 base
        /// with value 0.5 becomes 300x225, and dragging is then rechecked.
        /// </summary>
        void OnSliderValueChange(float value)
        {
            float valueNow = value + 1;
            float x = _contentImageSizedeltaX * valueNow;
            float y = _contentImageSizedeltaY * valueNow;
            _comtentImageRect.sizeDelta = new Vector2(x, y);
            _dragComp.enabled = CheckScaleOverParent();
        }

        void RefreshContentSize( float x, float y)
        {
            _contentImageSizedeltaX = x;
            _contentImageSizedeltaY = y;
        }

      
        void OnScaleToggle(bool on)
        {
            _slider.gameObject.SetActive(on);
        }

		/// <summary>
		/// The content image's sizeDelta is compared with the album's own sizeDelta; exceeding on
		/// either axis is enough.
		/// </summary>
		bool CheckScaleOverParent()
		{
			RectTransform rect = transform.GetComponent<RectTransform> ();
			if (_comtentImageRect.sizeDelta.x > rect.sizeDelta.x || _comtentImageRect.sizeDelta.y > rect.sizeDelta.y)
				return true;
			else
				return false;
		}

		void OnFullToggle(bool on)
		{
			ImageMode = on ? AlbumImageMode.FullScreen : AlbumImageMode.Normal;
		}

		/// <summary>
		/// Thumbnails are rebuilt on every open, so the strip reflects the current ThumbSprites.
		/// </summary>
		void OnListToggle(bool on)
		{
			thumbTr.gameObject.SetActive (on);
			if (on) {
				RefreshThumb ();
			}
		}

		/// <summary>
		/// Only left-button presses in full-screen mode are checked, so a click in normal mode does
		/// nothing here.
		/// </summary>
		void Update()
		{
			if (Input.GetMouseButtonDown (0)) 
			{
                if (ImageMode == AlbumImageMode.FullScreen)
                {
					IsPointerOverUIObject (GetComponentInParent<Canvas> (), Input.mousePosition);
                }
			}
		}

		/// <summary>
		/// Raycasts the parent canvas's GraphicRaycaster at the click. The first hit that has any
		/// Album among its parents restores the toolbar once. The canvas must carry a
		/// GraphicRaycaster.
		/// </summary>
		void IsPointerOverUIObject(Canvas canvas, Vector2 screenPosition)
		{
			PointerEventData eventData = new PointerEventData(EventSystem.current);
			eventData.position = screenPosition;
			GraphicRaycaster uiRaycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();
			List<RaycastResult> results = new List<RaycastResult>();
			uiRaycaster.Raycast(eventData, results);
			if (results.Count > 0)
			{
				for(int i = 0;i< results.Count;i++)
				{
					Album script = results[i].gameObject.GetComponentInParent<Album>();
					if (script != null && ImageMode == AlbumImageMode.FullScreen)
					{
						ShowToolbar();
						break;
					}
				}
			}
		}

        public enum AlbumImageMode
        {
            Normal,
            FullScreen
        }
		/// <summary>
		/// Delay in seconds before the full-screen toolbar hides.
		/// </summary>
		float _timeToHide = 3f;
        AlbumImageMode _imageMode = AlbumImageMode.Normal;
        List<Sprite> _thumbSprites = new List<Sprite>();
        string _titleString = "图片查看";
        string _numString = "0/0";
        int _currentIndex = 0;
        /// <summary>
        /// This default is stored only; the middle part's height changes only when
        /// ContentImageHeight is assigned.
        /// </summary>
        int _contentImageHeight = 250;
        Transform _slider;
        Text _titleText;
        Text _numText;
        Text _picNameText;
        Image _contentImage;
        RectTransform _comtentImageRect;
        Button _contentLeft;
        Button _contentRight;
        GameObject _picName;
        GameObject _midleLeftbtn;
        GameObject _middleRightbtn;
        GameObject _titlePart;
        GameObject _bottomPart;
        GameObject _middlePart;
        GameObject _thumbPart;

        Toggle _favToggle;
        Toggle _appreToggle;
        Toggle _scaleToggle;
        Toggle _fullScreenToggle;
        Toggle _listToggle;
    }
}
