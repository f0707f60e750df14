/*
 * Base slider style with no visuals of its own. SetTarget must run before LoadStyle because Parent
 * is taken from the slider's transform, and UnloadStyle hides whatever StyleRoot a subclass found.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public class NormalSliderStyle : ISliderStyle
    {
        protected Transform Parent;
        protected Transform StyleRoot;
        protected SliderExtension SliderExtension;

        public void SetTarget(SliderExtension sliderExtension)
        {
            SliderExtension = sliderExtension;
            Parent = SliderExtension.transform;
        }

        public virtual void LoadStyle() { }

        public virtual void UnloadStyle()
        {
            if (StyleRoot && StyleRoot.gameObject)
                StyleRoot.gameObject.SetActive(false);
        }

        public virtual void OnTranstionStausChanged(TranstionStaus staus) { }
    }
}
