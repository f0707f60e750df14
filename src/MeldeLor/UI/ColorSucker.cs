/*
 * Samples screen pixels around the mouse. A pointer click on this object turns sampling on, and
 * from then on each Update starts a coroutine. That coroutine copies a rectangle of
 * _colorScreenSize pixels, centred on the clamped cursor, into one reused texture and wraps it in
 * a new sprite. It then raises the sprite event, followed by the colour event with a pixel near
 * the texture's middle. A left mouse press turns sampling off again, and Awake must run before
 * ColorScreenSize is set, because the setter resizes the texture Awake creates.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

namespace MeldeLor.UI
{
    public class ColorSucker : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private Vector2 _colorScreenSize = new Vector2(100, 100);

        [SerializeField]
        private ColorSuckerColorEvent _onColorValueChanged = new ColorSuckerColorEvent();

        [SerializeField]
        private ColorSuckerSpriteEvent _onScreenShotsSpriteChanged = new ColorSuckerSpriteEvent();

        private Texture2D _texture = null;

        private bool _isSuckerEnable = false;

        private Color _color;

        private Sprite _screenSprite;

        private IEnumerator _screenShot;

        public Color Color
        {
            get { return _color; }
        }

        public ColorSuckerColorEvent OnColorValueChanged
        {
            get { return _onColorValueChanged; }
            set { _onColorValueChanged = value; }
        }

        public Vector2 ColorScreenSize
        {
            get { return _colorScreenSize; }
            set
            {
                _colorScreenSize = value;
                // Resizing keeps the texture the same size as the rectangles later used by
                // ReadPixels and Sprite.Create; the texture must already exist, which Awake
                // ensures.
                _texture.Resize((int)_colorScreenSize.x, (int)_colorScreenSize.y);
            }
        }

        public ColorSuckerSpriteEvent OnScreenShotsSpriteChanged
        {
            get { return _onScreenShotsSpriteChanged; }
            set { _onScreenShotsSpriteChanged = value; }
        }

        void Awake()
        {
            _texture = new Texture2D((int)_colorScreenSize.x, (int)_colorScreenSize.y, TextureFormat.ARGB32, false);
        }

        void Update()
        {
            if (_isSuckerEnable)
            {
                // While sampling is enabled a new coroutine starts every frame, and only the
                // latest handle is kept, so only that one can be stopped below.
                StartCoroutine(_screenShot = ScreenShot());

                if (Input.GetMouseButtonDown(0))
                {
                    // This stops the coroutine started in this same frame, so the clicking frame
                    // raises no events; earlier coroutines have already finished after their
                    // end-of-frame wait.
                    StopCoroutine(_screenShot);
                    _isSuckerEnable = false;
                }
            }
        }

        IEnumerator ScreenShot()
        {
            // ReadPixels copies from the current render target, so it waits until rendering for
            // this frame is done.
            yield return new WaitForEndOfFrame();
            var bound = BoundChecker();
            _texture.ReadPixels(new Rect(bound.x, bound.y, (int)_colorScreenSize.x, (int)_colorScreenSize.y), 0, 0);
            _texture.Apply();
            // The previous frame's sprite is released before the next one is made.
            if (_screenSprite != null)
                Destroy(_screenSprite);
            _screenSprite = Sprite.Create(_texture, new Rect(0, 0, (int)_colorScreenSize.x, (int)_colorScreenSize.y), Vector2.zero);

            if (OnScreenShotsSpriteChanged != null)
                OnScreenShotsSpriteChanged.Invoke(_screenSprite);

            // This samples one pixel past the centre; with the default 100 by 100 size that is
            // (51, 51).
            _color = _screenSprite.texture.GetPixel((int)(_colorScreenSize.x / 2) + 1, (int)_colorScreenSize.y / 2 + 1);

            if (_onColorValueChanged != null)
                _onColorValueChanged.Invoke(_color);
        }

        private Vector2 BoundChecker()
        {
            int x = (int)Input.mousePosition.x;
            int y = (int)Input.mousePosition.y;
            int halfWidth = (int)(_colorScreenSize.x / 2);
            int halfHeight = (int)(_colorScreenSize.y / 2);

            // Clamping the cursor between half the size and the screen size minus half keeps the
            // rectangle on screen. For example, on a 1920-wide screen with width 100, x=10 becomes
            // 50 (left 0), and x=1900 becomes 1870 (left 1820).
            x = Mathf.Clamp(x, halfWidth, Screen.width - halfWidth);
            y = Mathf.Clamp(y, halfHeight, Screen.height - halfHeight);

            int left = x - halfWidth;
            int bottom = y - halfHeight;

            return new Vector2(left, bottom);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // This only turns sampling on; Update turns it off on a left mouse press.
            _isSuckerEnable = true;
        }
    }
}
