// Stand-in for UnityEngine.Debug (Unity engine): the console prints to standard output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's context-object, warning and format overloads are absent here.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("ERROR: " + exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }
    }
}
