/*
 * Raises its serialized UnityEvent with no arguments whenever the RectTransform on its GameObject
 * changes dimensions, so listeners must read the new size themselves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace MeldeLor.UI
{
    /// <summary>
    /// 标签项尺寸变化检测器，尺寸变化时发出OnOptionSizeChange
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    [DisallowMultipleComponent]
    public class OptionSizeChangeDetector : UIBehaviour
    {
        /// <summary>
        /// Initialized here so the event exists even on a component added from code.
        /// </summary>
        [SerializeField]
        private UnityEvent _onOptionSizeChange = new UnityEvent();

        public UnityEvent OnOptionSizeChange
        {
            get
            {
                return _onOptionSizeChange;
            }
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            _onOptionSizeChange.Invoke();
        }
    }
}
