/*
 * Thumbnail entry that records its position in the source list. Assigning Sprite also pushes it to
 * the Image on the same object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class ThumbItem : MonoBehaviour
    {
        public int Index;

        public Sprite Sprite
        {
            get { return _sprite; }
            set
            {
                _sprite = value; 
                GetComponent<Image>().sprite = _sprite;
            }
        }

        private Sprite _sprite = null;
    }
}
