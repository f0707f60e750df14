/*
 * Keeps an ordered list of item data with no duplicates, plus a parent transform and a height, for
 * rows and header lists to build on. Subclasses override Add, Remove and Clear so that their own
 * scene objects stay aligned with the stored order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace MeldeLor.UI
{
    public class ItemDataList : IItemDataList
    {
        [SerializeField] Transform _parent;
        [SerializeField] float _height;
        [SerializeField] private List<IItemData> _datas = new List<IItemData>();

        public Transform Parent { get => _parent; set => _parent = value; }
        public virtual float Height { get => _height; set => _height = value; }
        public int Count { get => this._datas.Count; }
        /// <summary>
        /// A null argument throws. Data already in the list is ignored and returns false, so
        /// overrides create visuals only for newly stored items.
        /// </summary>
        public virtual bool Add(IItemData data)
        {
            if(data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (!this._datas.Contains(data))
            {
                this._datas.Add(data);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the position from index.y. An empty list returns null instead of throwing.
        /// </summary>
        public virtual IItemData Get(Vector2 index)
        {
            if (this._datas == null || this._datas.Count == 0)
            {
                return null;
            }
            else
            {
                if (index.y > this._datas.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return this._datas[(int)index.y];
            }
        }

        /// <summary>
        /// Unlike Get, this takes the position from index.x. An empty list returns false and
        /// removes nothing.
        /// </summary>
        public virtual bool Remove(Vector2 index)
        {
            if (this._datas == null || this._datas.Count == 0)
            {
                return false;
            }
            else
            {
                if (index.x > this._datas.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                this._datas.RemoveAt((int)index.x);
                return true;
            }
        }
        public virtual bool Clear()
        {
            this._datas.Clear();
            return true;
        }
    }
}
