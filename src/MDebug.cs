using UnityEngine;

/// <summary>
/// Log helpers; the tag names the part that logs.
/// </summary>
public class MDebug
{
    public static void Log(object msg)
    {
        Debug.Log(msg);
    }

    public static void LogError(object msg)
    {
        Debug.LogError(msg);
    }

    public static void LogError(string tag, object msg)
    {
        Debug.LogError("[" + tag + "] " + msg);
    }
}
