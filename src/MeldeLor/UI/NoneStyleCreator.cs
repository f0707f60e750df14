/*
 * Creates an empty UI object named "NoneStyle" under root and returns it.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    internal static class NoneStyleCreator
    {
        public static GameObject Create(GameObject root)
        {
            return UICreator.CreateUIObject("NoneStyle", root);
        }
    }
}
