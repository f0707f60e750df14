/*
 * Declares a switchable slider add-on with a root object, initialized from a SliderExtension and
 * later released.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public interface ISliderConfigure
    {
        bool IsOn { get; set; }
        GameObject ConfigureRoot { get; set; }
        void Initialize(SliderExtension sliderExtension);
        void Release();
    }
}
