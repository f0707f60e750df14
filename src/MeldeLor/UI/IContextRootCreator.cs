/*
 * Contract that creates a root GameObject from a parent and a Direction.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IContextRootCreator
    {
        GameObject Create(GameObject parent, Direction direction);
    }

}
