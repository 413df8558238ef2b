/*
 * Provides the screen density factor: 1 everywhere except Android, where the static constructor
 * runs once on first access and asks the current activity's default display for its DisplayMetrics
 * through JNI.
 */
using UnityEngine;




namespace DisplayMetrics_v1
{
public class DisplayMetrics
{
    public static float density {get;protected set;}

    static DisplayMetrics()
    {
        density = 1;

        if (Application.platform != RuntimePlatform.Android)
            return;

        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaClass dmClass = new AndroidJavaClass("android.util.DisplayMetrics");
        AndroidJavaObject dmObject = new AndroidJavaObject("android.util.DisplayMetrics");

        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject windowManager = currentActivity.Call<AndroidJavaObject>("getWindowManager");
        AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
        // getMetrics fills dmObject in place, so density is read from it afterwards.
        display.Call("getMetrics", dmObject);
        
        density = dmObject.Get<float>("density");
    }
}

}
