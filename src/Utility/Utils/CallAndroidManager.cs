using UnityEngine;

namespace Utility.Utils
{
    /// <summary>
    /// Holds the Android activity that the platform managers call.
    /// </summary>
    public class CallAndroidManager : MonoSingleton<CallAndroidManager>
    {
        public AndroidJavaObject CurActivity { get; private set; }

        public void Initialize()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            CurActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            MDebug.Log("CallAndroidManager Initialize");
        }
    }
}
