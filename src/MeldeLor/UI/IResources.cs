/*
 * Declares a named store of Unity objects: Add by name, Get typed by name, GetAll by type.
 */
using System;
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IResources
    {
        T Get<T>(string name) where T : UnityEngine.Object;
        void Add(string name, UnityEngine.Object obj);
        UnityEngine.Object[] GetAll<T>() where T : UnityEngine.Object;
    }
}
