/*
 * Declares a factory that builds an option root GameObject for a given parent and direction.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IOptionRootCreator
    {
        GameObject Create(GameObject parent, Direction direction);
    }
}
