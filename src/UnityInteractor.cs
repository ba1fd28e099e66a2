using UnityEngine;

/// <summary>
/// Unity interactor.
/// This class is help to call native android functions.
/// </summary>
public class UnityInteractor : MonoBehaviour
{
    public float _fTimeGapForEachAd;
    bool mbShowAd = true;
    public delegate void CallBackDel(string strVal);

    public CallBackDel callBack;
    private static UnityInteractor mUnityInteractor;
    float fTime; // for add gap

    void Awake()
    {
        //This do not destroy of indestructable objects To Originial Scene
        DontDestroyOnLoad(gameObject);
        mUnityInteractor = this;
    }

    /// <summary>
    /// This name of function, call the java file.
    /// </summary>
    /// <param name="strId">String id.</param>
    /// <param name="strValue">String value.</param>
    /// <param name="callBackFunc">Callback function to give call back.</param>
    public static void Send(eInteractionType reqType, string strId = null, string strValue = null, CallBackDel callBackFunc = null)
    {
        // A request with a callback replaces the stored one, even when the request is then dropped;
        // one without keeps it for the reply still pending.
        if (callBackFunc != null)
            mUnityInteractor.callBack = callBackFunc;
        if (reqType == eInteractionType.eSHOW_FULL_SCREEN_AD ||
            reqType == eInteractionType.eSHOW_BANNER_BOTTOM_AD ||
            reqType == eInteractionType.eHIDE_BANNER_AD)
        {
            // Once the "RemoveAds" pref is 1, show and hide ad requests never reach the native
            // side.
            if (PlayerPrefs.GetInt("RemoveAds") == 1)
                return;

            if (reqType == eInteractionType.eSHOW_FULL_SCREEN_AD)
            {
                // Full-screen ads are blocked until Update has counted _fTimeGapForEachAd seconds
                // since the last one.
                if (!mUnityInteractor.mbShowAd)
                    return;
                mUnityInteractor.mbShowAd = false;
            }
        }
        // The enum's integer value is the request code the Java side receives.
        AndroidInteractor.Send((int)reqType, strId, strValue);
    }

    // Update is called once per frame
    void Update()
    {
        // wait for an ad
        if (!mbShowAd)
        {
            fTime += Time.deltaTime;
        }
        // With a gap of 0 or less this resets every frame, so ads are never held back for long.
        if (fTime >= _fTimeGapForEachAd)
        {
            mbShowAd = true;
            fTime = 0;
        }
    }

    /// <summary>
    /// Callback receiver which is required to return back the unity data.
    /// </summary>
    /// <param name="strVal">String value.</param>
    public void CallBackReceiver(string strVal)
    {
        // Called from the native side by object and method name; throws if no callback was
        // registered.
        callBack(strVal);
    }
}
