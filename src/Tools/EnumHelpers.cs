using System;
using System.Collections.Generic;
using System.Linq;

namespace Tools
{
    /// <summary>
    /// Enum utilities shared by the managers and the dropdowns.
    /// </summary>
    public static class EnumHelpers
    {
        /// <summary>
        /// Every value of the enum T, in declaration order.
        /// </summary>
        public static IEnumerable<T> GetValues<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
