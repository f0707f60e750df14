using System.Collections.Generic;
using UnityEngine;

namespace MeldeLor.UI.Extension {
    /// <summary>
    /// Keyed object pools: each key copies its template when no returned object is left, and keeps
    /// the returned ones inactive under its pool parent for reuse.
    /// </summary>
    public class PoolManager {
        private class Pool {
            public GameObject Template;
            public GameObject Parent;
            public readonly Stack<GameObject> Objects = new Stack<GameObject>();
        }

        private readonly Dictionary<string, Pool> _pools = new Dictionary<string, Pool>();

        /// <summary>
        /// The pool each copy came from, so that it goes back there without its key.
        /// </summary>
        private readonly Dictionary<GameObject, Pool> _owners = new Dictionary<GameObject, Pool>();

        public void InitPool(string key, GameObject template, GameObject poolParent) {
            _pools[key] = new Pool { Template = template, Parent = poolParent };
        }

        /// <summary>
        /// Returns null for a key with no pool.
        /// </summary>
        public GameObject GetObjectFromPool(string key, bool activate) {
            Pool pool;
            if (!_pools.TryGetValue(key, out pool))
                return null;

            GameObject go;
            if (pool.Objects.Count > 0) {
                go = pool.Objects.Pop();
            }
            else {
                go = Object.Instantiate(pool.Template);
                _owners[go] = pool;
            }

            go.SetActive(activate);
            return go;
        }

        public void ReturnObjectToPool(GameObject go) {
            var pool = _owners[go];
            go.SetActive(false);
            go.transform.SetParent(pool.Parent.transform, false);
            pool.Objects.Push(go);
        }
    }
}
