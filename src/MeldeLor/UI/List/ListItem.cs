/*
 * Controls one list entry built from the Item template. It caches the Button, the Head and Icon
 * images and the Title and Content texts by child path, forwards button clicks to OnClickedEvent,
 * and shows or hides those parts according to a List.Style. Init runs in Awake and again at each
 * style change, so the references are fetched before the parts are switched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI.List
{
    /// <summary>
    /// 列表项
    /// </summary>
    public class ListItem : MonoBehaviour
    {
        /// <summary>
        /// Serialized, so a chosen style stays on the object; the setter applies the style even
        /// when it is unchanged.
        /// </summary>
        [SerializeField] [HideInInspector] private List.Style _currentStyle = List.Style.Default;
        public UnityEngine.Events.UnityEvent OnClickedEvent;
        [HideInInspector] public Image HeadImg;
        private Image Icon;
        [HideInInspector] public Text ContentText;
        [HideInInspector] public Text TitleText;
        [HideInInspector] public Button Button;

        public List.Style CurrentStyle
        {
            get { return _currentStyle; }
            set
            {
                _currentStyle = value;
                RefreshStyle();
            }
        }

        private void Awake()
        {
            Init();
        }
        private void Init()
        {
            Button = GetComponent<Button>();
            HeadImg = transform.Find("Head").GetComponent<Image>();
            Icon = transform.Find("Icon").GetComponent<Image>();
            TitleText = transform.Find("Text/Title").GetComponent<Text>();
            ContentText = Button.transform.Find("Text/Content").GetComponent<Text>();
            // All onClick listeners are cleared first, so repeated Init calls keep exactly one
            // forwarder; this also drops any listeners others added to the button.
            Button.onClick.RemoveAllListeners();
            Button.onClick.AddListener(delegate ()
            {
                OnClickedEvent?.Invoke();
            });
        }
        /// <summary>
        /// 根据样式更新布局
        /// </summary>
        private void RefreshStyle()
        {
            //防止有时候样式环境不对，获取不到组件
            Init();

            // Visible parts per style: Default shows icon and content, OnlyText shows content,
            // HeadText shows head and content, and TitleText shows icon, title and content; any
            // other value changes nothing.
            switch (_currentStyle)
            {
                case List.Style.Default:
                    SetContentChild(true, false, true, false);
                    break;
                case List.Style.OnlyText:
                    SetContentChild(false, false, true, false);
                    break;
                case List.Style.HeadText:
                    SetContentChild(false, true, true, false);
                    break;
                case List.Style.TitleText:
                    SetContentChild(true, false, true, true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 子控件是否显示
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="head"></param>
        /// <param name="contentText"></param>
        /// <param name="titleText"></param>
        private void SetContentChild(bool icon, bool head, bool contentText, bool titleText)
        {
            Icon.gameObject.SetActive(icon);
            HeadImg.gameObject.SetActive(head);
            ContentText.gameObject.SetActive(contentText);
            TitleText.gameObject.SetActive(titleText);
        }
    }
}
