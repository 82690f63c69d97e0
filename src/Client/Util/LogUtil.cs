/*
 * Writes messages to the Unity console as plain logs or errors, each prepended with a prefix that
 * callers may override.
 */
using UnityEngine;

namespace Client.Util
{
    public class LogUtil
    {
        public static void LogWithPrefix(string logString, string defaultPrefix = "Obdator: ")
        {
            Debug.Log(defaultPrefix + logString);
        }

        public static void LogErrWithPrefix(string logString, string defaultPrefix = "Obdator: ")
        {
            Debug.LogError(defaultPrefix + logString);
        }
    }
}
