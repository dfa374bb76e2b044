// Stand-in for EntLib.Utilities.Mix: the one conversion RALRITIX.CoreLib calls.
using System;

namespace EntLib.Utilities.Mix
{
    public static class ConvertUtils
    {
        /// <summary>The value as an int; null or DBNull as 0.</summary>
        public static int ToInt32(object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
        }
    }
}
