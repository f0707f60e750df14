using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// The style of the scrollbar it sits on.
    /// </summary>
    [RequireComponent(typeof(Scrollbar))]
    public class ScrollbarExtend : MonoBehaviour
    {
        [SerializeField]
        private ScrollbarStyleType _styleType = ScrollbarStyleType.Normal;

        public ScrollbarStyleType StyleType
        {
            get { return _styleType; }
            set { _styleType = value; }
        }
    }
}
