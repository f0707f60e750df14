/*
 * Declares callbacks for changes to a Unity Slider's direction, minimum, maximum, whole-number
 * mode and value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public interface ISliderEvent
    {
        void OnDirectionChanged(Slider.Direction direction);
        void OnMinChanged(float min);
        void OnMaxChanged(float max);
        void OnWholeNumbersChanged(bool isWholeNumbers);
        void OnValueChanged(float value);
    }
}
