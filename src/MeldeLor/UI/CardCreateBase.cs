using MeldeLor.UI.Editor;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// Root is the card object, the one that owns Container; the Create calls search for parts from
    /// it.
    /// </summary>
    public abstract class CardCreateBase: ControlCreator
    {
        #region Properties

        public GameObject Root { get; set; }

        #endregion

        /// <summary>
        /// A parameterless Create builds into a new Container of root, where the lookups from Root
        /// find the parts.
        /// </summary>
        protected void CreateInContainer(GameObject root)
        {
            Root = root;
            CardUtils.CreateContainer(root);
            Create(CardUtils.GetContainer(root));
        }
    }
}
