/*
 * Three log levels, and a helper that sends every level through Unity's Debug.Log as "[Network
 * ERROR] msg".
 */
namespace NetworkCommon
{
    public enum LogerType
    {
        INFO,
        WARNING,
        ERROR,
    }
}

namespace NetworkDebug
{
    public static class Debug
    {
        public static void Log(NetworkCommon.LogerType type, string msg)
        {
            UnityEngine.Debug.Log("[Network " + type + "] " + msg);
        }
    }
}
