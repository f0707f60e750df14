/*
 * Sets the gap between options by writing the spacing of the root's layout group for the given
 * direction. The group must already exist, as OptionSizeTypeProcessor.SetSizeType adds for that
 * direction. If it is missing, GetComponent returns null and the write throws.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    [System.Serializable]
    public class OptionSpacingProcessor
    {
        [NotNull]
        private readonly GameObject _optionRoot;

        public OptionSpacingProcessor([NotNull] GameObject optionRoot)
        {
            if (optionRoot == null)
            {
                throw new ArgumentNullException("optionRoot");
            }

            _optionRoot = optionRoot;
        }

        public void SetSpacing(float value, Direction direction)
        {
            // Negative gaps are rejected; zero is allowed and places options edge to edge.
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException("value");
            }

            // Direction values other than these two fall through with no change and no exception.
            switch (direction)
            {
                case Direction.Horizontal:
                    SetHorizontalOptionSpacing(value);
                    break;
                case Direction.Vertical:
                    SetVerticalOptionSpacing(value);
                    break;
            }
        }

        private void SetHorizontalOptionSpacing(float value)
        {
            var layout = _optionRoot.GetComponent<HorizontalLayoutGroup>();
            layout.spacing = value;
        }

        private void SetVerticalOptionSpacing(float value)
        {
            var layout = _optionRoot.GetComponent<VerticalLayoutGroup>();
            layout.spacing = value;
        }
    }
}
