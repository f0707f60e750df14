using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// Base of the control creators. Create builds a new control; Create(target) builds one and
    /// parents it under target unless a creator builds on target itself.
    /// </summary>
    public abstract class ControlCreator : IControlCreator, IControlDecorator
    {
        public abstract GameObject Create();

        public virtual GameObject Create(GameObject target)
        {
            var go = Create();
            Utility.SetParentAndAlign(go, target);
            return go;
        }

        public GameObject CreateWithSkins(ISkinSuite skinSuite)
        {
            var go = Create();
            skinSuite.Apply(go);
            return go;
        }

        /// <summary>
        /// The suite dresses what Create(target) returns: target itself for the creators that build
        /// on it, the new child for the others.
        /// </summary>
        public GameObject CreateWithSkins(GameObject target, ISkinSuite skinSuite)
        {
            var go = Create(target);
            skinSuite.Apply(go);
            return go;
        }
    }
}
