using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// The view of one data item in a carousel. BannerManager calls OnInit once on each copy it
    /// makes, before the first UpdateView; hasData is false when there is no data to show.
    /// </summary>
    public abstract class ItemBase<T> : MonoBehaviour
    {
        public abstract void OnInit();

        public abstract void UpdateView(T data, bool hasData);
    }
}
