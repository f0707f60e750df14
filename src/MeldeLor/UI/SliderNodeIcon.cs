/*
 * Serializable holder for four node sprites, circle and rectangle, each normal and disabled. Each
 * property setter stores its sprite and raises OnSpriteChanged with a fixed key naming the slot,
 * so listeners learn which sprite changed. Fields written by Unity's serializer bypass the setters
 * and raise nothing.
 */
using System;
using UnityEngine;

namespace MeldeLor.UI
{
    [Serializable]
    public class SliderNodeIcon
    {
        [SerializeField]
        private Sprite _circleNormalSprite;

        [SerializeField]
        private Sprite _circleDisableSprite;

        [SerializeField]
        private Sprite _rectangleNormalSprite;

        [SerializeField]
        private Sprite _rectangleDisableSprite;

        /// <summary>
        /// The setter is private: the instance is made once in the constructor, and listeners
        /// attach to that one object.
        /// </summary>
        public SpriteChanged OnSpriteChanged { get; private set; }

        public SliderNodeIcon()
        {
            OnSpriteChanged = new SpriteChanged();
        }
        public Sprite CircleNormalSprite
        {
            get
            {
                return _circleNormalSprite;
            }
            set
            {
                _circleNormalSprite = value;
                // Listeners receive this key with the sprite; the four keys must match whatever
                // code compares them.
                OnSpriteChanged?.Invoke("CircleNormal", value);
            }
        }

        public Sprite CircleDisableSprite
        {
            get
            {
                return _circleDisableSprite;
            }
            set
            {
                _circleDisableSprite = value;
                OnSpriteChanged?.Invoke("CircleDisable", value);
            }
        }

        public Sprite RectangleNormalSprite
        {
            get
            {
                return _rectangleNormalSprite;
            }
            set
            {
                _rectangleNormalSprite = value;
                OnSpriteChanged?.Invoke("RectangleNormal", value);
            }
        }

        public Sprite RectangleDisableSprite
        {
            get
            {
                return _rectangleDisableSprite;
            }
            set
            {
                _rectangleDisableSprite = value;
                OnSpriteChanged?.Invoke("RectangleDisable", value);
            }
        }
    }
}
