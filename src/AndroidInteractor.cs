using UnityEngine;

/* device call reference check here for android class,.
[2] com.unity3d.player.UnityPlayer runs unity3d and provides some helper methods : http://docs.unity3d.com/Documentation/ScriptReference/UnityPlayer-currentActivity.html
[3] android.content.Intent : http://developer.android.com/reference/android/content/Intent.html

Android :
com.unity3d.player.UnityPlayer : http://docs.unity3d.com/ScriptReference/AndroidJavaClass.html
android.content.Intent : http://developer.android.com/reference/android/content/Intent.html
*/

public class AndroidInteractor
{
    /// <summary>
    /// These static fields are built on first use of the class and need the Android runtime; on
    /// other platforms the Java lookup fails.
    /// </summary>
    public static AndroidJavaClass interactor = new AndroidJavaClass("com.welnetra.unityandroid.Interactor");
    public static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    public static AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

    /// <summary>
    /// callfunction to the java file, to access another features.
    /// </summary>
    public static void Send(int iReqType, string strId, string strVal)
    {
        // The current activity is always passed first so the Java side can reach the app context.
        interactor.CallStatic("Send", activity, iReqType, strId, strVal);
    }
}
