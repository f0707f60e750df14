/*
 * Declares an item data collection keyed by Vector2, in which add, remove and clear return success
 * flags.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IItemDataList
    {
        bool Add(IItemData data);

        IItemData Get(Vector2 index);

        bool Remove(Vector2 index);

        bool Clear();

        int Count { get; }
    }
}
