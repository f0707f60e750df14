using System;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// The text colour of each selectable state. A class, not a struct like Unity's ColorBlock, so
    /// a colour can be set through the holder's property; every colour setter raises
    /// OnColorChangeEvent with the colour and its state.
    /// </summary>
    [Serializable]
    public class ColorBlock
    {
        [SerializeField]
        private Color _normalColor;

        [SerializeField]
        private Color _hightLightColor;

        [SerializeField]
        private Color _pressColor;

        [SerializeField]
        private Color _disableColor;

        [SerializeField]
        private ColorChangeEvent _onColorChangeEvent = new ColorChangeEvent();

        public ColorChangeEvent OnColorChangeEvent
        {
            get { return _onColorChangeEvent; }
        }

        public Color NormalColor
        {
            get { return _normalColor; }
            set { SetColor(ref _normalColor, value, TranstionStaus.Normal); }
        }

        public Color HightLightColor
        {
            get { return _hightLightColor; }
            set { SetColor(ref _hightLightColor, value, TranstionStaus.HightLight); }
        }

        public Color PressColor
        {
            get { return _pressColor; }
            set { SetColor(ref _pressColor, value, TranstionStaus.Pressed); }
        }

        public Color DisableColor
        {
            get { return _disableColor; }
            set { SetColor(ref _disableColor, value, TranstionStaus.Disabled); }
        }

        private void SetColor(ref Color color, Color value, TranstionStaus staus)
        {
            color = value;
            _onColorChangeEvent.Invoke(value, staus);
        }
    }
}
