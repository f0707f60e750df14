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
    }
}
