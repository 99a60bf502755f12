using System;

namespace Solmetix.Logger
{
    public static class Log
    {
        /// <summary>
        /// Writes the type's name and the message to standard error.
        /// </summary>
        public static void LogError(string message, Type type)
        {
            Console.Error.WriteLine(type.Name + ": " + message);
        }
    }
}
