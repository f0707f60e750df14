/*
 * Declares a skin set with a default identifier that is applied to a target GameObject.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI.Skin.Core
{
    public interface ISkinSuite
    {
        string DefaultIdentifier { get; set; }
        void Apply(GameObject target);
    }
}
