/*
 * Declares a factory that builds a list view GameObject from item data.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IListViewCreator
    {
        GameObject Create(IItemData data);
    }
}
