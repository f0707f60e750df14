/*
 * Declares a progress bar style whose Show returns a GameObject.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IProgressBarStyle
    {
        GameObject Show();
    }
}
