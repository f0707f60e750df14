/*
 * Declares a slider style bound to a SliderExtension, loaded and unloaded, and told of transition
 * state changes.
 */
using UnityEngine;

namespace MeldeLor.UI
{
	public interface ISliderStyle
    {
        void SetTarget(SliderExtension sliderExtension);
        void LoadStyle();
        void UnloadStyle();
        void OnTranstionStausChanged(TranstionStaus staus);
    }
}
