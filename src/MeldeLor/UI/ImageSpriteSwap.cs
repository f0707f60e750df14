/*
 * Shows one of four sprites on the Image of the same object, chosen by a transition state. Setting
 * TranstionStaus stores the state and at once writes the matching sprite to the Image. SpriteOf
 * maps a state to its sprite and is shared with ImageTranstion. The Image is fetched in Awake, and
 * fetched again when the setter runs before Awake has.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 图片Sprite替换
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class ImageSpriteSwap : MonoBehaviour
    {
        /// <summary>
        /// 默认
        /// </summary>
        public Sprite Normal;

        /// <summary>
        /// 高亮
        /// </summary>
        public Sprite HighLight;

        /// <summary>
        /// 按着
        /// </summary>
        public Sprite Pressed;

        /// <summary>
        /// 禁用
        /// </summary>
        public Sprite Disabled;

        private Image _image;
        private TranstionStaus _staus;

        /// <summary>
        /// 设置状态
        /// </summary>
        public TranstionStaus TranstionStaus
        {
            get { return _staus; }
            set
            {
                _staus = value;
                // Assigning the same state again still rewrites the sprite, so reassigning
                // refreshes the Image after the sprite fields have changed.
                SetStaus(_staus);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Awake()
        {
            _image = GetComponent<Image>();
        }

        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="staus"></param>
        private void SetStaus(TranstionStaus staus)
        {
            Sprite spriteTemp = SpriteOf(staus, Normal, HighLight, Pressed, Disabled);

            // The setter can run before Awake, for example on an inactive object, so the Image is
            // looked up here when the cached one is missing.
            if (!_image)
                _image = GetComponent<Image>();

            _image.sprite = spriteTemp;
        }

        /// <summary>
        /// The sprite of a state; ImageTranstion uses it as well.
        /// </summary>
        internal static Sprite SpriteOf(TranstionStaus staus, Sprite normal, Sprite highLight, Sprite pressed, Sprite disabled)
        {
            // Stays null for any value outside the four cases, such as an integer cast to the
            // enum, and the Image then gets a null sprite.
            Sprite spriteTemp = null;
            switch (staus)
            {
                case TranstionStaus.Normal:
                    spriteTemp = normal;
                    break;
                case TranstionStaus.HightLight:
                    spriteTemp = highLight;
                    break;
                case TranstionStaus.Pressed:
                    spriteTemp = pressed;
                    break;
                case TranstionStaus.Disabled:
                    spriteTemp = disabled;
                    break;
            }
            return spriteTemp;
        }
    }
}
