/*
 * Setter helpers that assign a new value through a ref only when it differs from the current one.
 * Each returns true exactly when it assigned, so callers can skip work on unchanged values.
 */
using System;
using UnityEngine;
namespace UnityEngine.UI.Extensions
{
    static class SetPropertyUtility
    {
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            // Exact float comparison per channel, so a difference of any size counts as a change.
            if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Both null counts as unchanged. A null current with a non-null new value falls
            // through, assigns and returns true.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
    }
}
