/*
 * Null-safe checks: a null list counts as empty, and IsNull can be called on any reference, even a
 * null one.
 */
using System.Collections.Generic;

namespace Common.Utils
{
    public static class Extensions
    {
        public static bool IsCountNotZero<T>(this List<T> list)
        {
            return list != null && list.Count > 0;
        }

        public static bool IsNull(this object value)
        {
            return value == null;
        }
    }
}
