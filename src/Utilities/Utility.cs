using System;

namespace Solmetix.Utilities
{
    public static class Utility
    {
        /// <summary>
        /// Reads a string or a database value as an int; 0 for null, DBNull or no number.
        /// </summary>
        public static int GetSafeInt(object value)
        {
            int result;

            int.TryParse(Convert.ToString(value), out result);

            return result;
        }

        /// <summary>
        /// Reads a string or a database value as a bool; false for null, DBNull or unreadable.
        /// </summary>
        public static bool GetSafeBoolean(object value)
        {
            bool result;

            bool.TryParse(Convert.ToString(value), out result);

            return result;
        }
    }
}
