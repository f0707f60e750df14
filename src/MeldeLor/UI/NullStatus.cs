/*
 * Drives an empty-state panel made of a background image, an icon, a button and a text label, and
 * switches which of them are shown by a style value. Awake looks up the three children by name,
 * forces the Text style and routes the child button's clicks through OnButtonClick, which raises
 * ButtonClickEvent only in the two styles that show a button. SetElementDefaultPosition is
 * separate from the style switch and must be called to move the parts into the layout for the
 * current style.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace MeldeLor.UI
{
    /// <summary>
    /// 空状态控件
    /// </summary>
    public class NullStatus : MonoBehaviour
    {
        public Image Background { get; set; }
        public Image Icon { get; set; }
        public Button Button { get; set; }
        public Text Text { get; set; }

        /// <summary>
        /// A style only ever toggles the icon and the button; the text label stays visible in all
        /// four.
        /// </summary>
        public enum NullStatusStyle
        {
            Text,
            WithIcon,
            WithButton,
            WithIconButton
        }

        [SerializeField]
        private NullStatusStyle _style;

        /// <summary>
        /// Awake must have run before this setter is used, because SetStyle reaches Icon and
        /// Button, which Awake fills in.
        /// </summary>
        public NullStatusStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                SetStyle(_style);
            }
        }

        public UnityEvent ButtonClickEvent { get; private set; }

        /// <summary>
        /// Transform.Find also returns inactive children, so a hidden Icon or Button is still
        /// found. Setting Style to Text here replaces whatever style was serialized, so icon and
        /// button stay hidden until Style is set again.
        /// </summary>
        void Awake()
        {
            Background = GetComponent<Image>();
            Icon = transform.Find("Icon").GetComponent<Image>();
            Button = transform.Find("Button").GetComponent<Button>();
            Text = transform.Find("Text").GetComponent<Text>();

            Style = NullStatusStyle.Text;
            ButtonClickEvent = new UnityEvent();
            Button.onClick.AddListener(OnButtonClick);
        }

        /// <summary>
        /// 设置空样式
        /// </summary>
        /// <param name="style"></param>
        private void SetStyle(NullStatusStyle style)
        {
            switch (style)
            {
                case NullStatusStyle.Text:
                    Icon.gameObject.SetActive(false);
                    Button.gameObject.SetActive(false);
                    break;
                case NullStatusStyle.WithIcon:
                    Icon.gameObject.SetActive(true);
                    Button.gameObject.SetActive(false);
                    break;
                case NullStatusStyle.WithButton:
                    Icon.gameObject.SetActive(false);
                    Button.gameObject.SetActive(true);
                    break;
                case NullStatusStyle.WithIconButton:
                    Icon.gameObject.SetActive(true);
                    Button.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// A direct call does nothing unless the current style is one in which the button is
        /// visible.
        /// </summary>
        public void OnButtonClick()
        {
            if (_style == NullStatusStyle.WithButton || _style == NullStatusStyle.WithIconButton)
                ButtonClickEvent?.Invoke();
        }

        /// <summary>
        /// 还原元素默认位置
        /// </summary>
        public void SetElementDefaultPosition()
        {
            // Offsets are anchored positions in pixels; for WithIcon the icon sits 24 above and
            // the text 24 below, 48 apart.
            switch (_style)
            {
                case NullStatusStyle.Text:
                    Text.rectTransform.anchoredPosition = new Vector2(0, 0);
                    break;
                case NullStatusStyle.WithIcon:
                    Icon.rectTransform.anchoredPosition = new Vector2(0, 24);
                    Text.rectTransform.anchoredPosition = new Vector2(0, -24);
                    break;
                case NullStatusStyle.WithButton:
                    (Button.transform as RectTransform).anchoredPosition = new Vector2(0, -18);
                    Text.rectTransform.anchoredPosition = new Vector2(0, 18);
                    break;
                case NullStatusStyle.WithIconButton:
                    Icon.rectTransform.anchoredPosition = new Vector2(0, 45);
                    Text.rectTransform.anchoredPosition = new Vector2(0, 0);
                    (Button.transform as RectTransform).anchoredPosition = new Vector2(0, -35);
                    break;
            }
        }
    }
}
