/*
 * Declares a cloneable text editor command executed against a GameObject.
 */
using UnityEngine;

namespace MeldeLor.UI.TextEditor
{
    public interface ICommand : System.ICloneable
    {
        void Execute(GameObject obj);
    }
}
