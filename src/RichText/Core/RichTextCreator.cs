using UnityEngine;

namespace RichText.Core
{
    /// <summary>
    /// Makes a GameObject a rich text.
    /// </summary>
    public class RichTextCreator
    {
        /// <summary>
        /// Adds a RichText to target and returns target.
        /// </summary>
        public GameObject Create(GameObject target)
        {
            target.AddComponent<RichText>();
            return target;
        }
    }
}
