/*
 * Base for optional parts attached to a SliderExtension. Initialize stores the slider, plus its
 * transform as Parent, where subclasses look up their root object. IsOn shows or hides
 * ConfigureRoot and reads false while no root is set. Release does nothing here, and subclasses
 * override it.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// 配置节点
    /// </summary>
    public class SliderConfigure : ISliderConfigure
    {
        protected Transform Parent;
        protected SliderExtension SliderExtension;

        /// <summary>
        /// 启用还是禁用
        /// </summary>
        public virtual bool IsOn
        {
            get
            {
                // activeSelf ignores the parents, so this can read true while the slider itself is
                // hidden.
                return ConfigureRoot && ConfigureRoot.activeSelf;
            }
            set
            {
                if (ConfigureRoot)
                    ConfigureRoot.SetActive(value);
            }
        }

        /// <summary>
        /// 配置节点的根对象
        /// </summary>
        public GameObject ConfigureRoot { get; set; }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sliderExtension"></param>
        public virtual void Initialize(SliderExtension sliderExtension)
        {
            SliderExtension = sliderExtension;
            Parent = SliderExtension.transform;
        }

        /// <summary>
        /// 释放配置节点
        /// </summary>
        public virtual void Release()
        {

        }
    }
}
