/*
 * A setter helper: it assigns the new value and returns true only when it differs, running an
 * optional callback first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// 属性对比器
    /// </summary>
    public class PropertyComparer
    {
        public static bool SetProperty<T>(ref T currentValue, T newValue, Action<T> change = null)
        {
            // The default comparer uses the type's own equality, so two nulls count as equal and
            // nothing changes.
            if (EqualityComparer<T>.Default.Equals(currentValue, newValue))
            {
                return false;
            }
            if (change != null)
            {
                // The callback runs before assignment, so inside it the referenced field still
                // holds the old value.
                change(newValue);
            }
            currentValue = newValue;
            return true;
        }
    }
}
