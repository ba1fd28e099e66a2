using UnityEngine;
/// <summary>
/// This script is for UI parent game object.
/// Its adjust the UI according to screen device in X position.
/// </summary>
public class AdjustSizeandPositionUI : MonoBehaviour
{
    public bool _bAdjustSizeAccordingToScreenOnlyInX = false;
    public bool _bAdjustSizeAccordingToScreen = false;
    public bool _bAdjustPositionAccordingToScreen = false;
    
    Vector3 mvScale;
    Vector3 mvPosition;
    /// <summary>
    /// Reference width/height ratio of 4:3 the UI was authored for.
    /// </summary>
    float mvDefaultRatio;
    float mvCurrentScreenRatio;
    
    Vector3 mvObjPos;
    Vector3 mvObjScale;
    
    float mfResolutionFactor;
    
    void Start()
    {
        // device standard screen in which UI is prepered. 
        mvDefaultRatio = 1.3334f;
        // current screen resolution ratio for calculating UI devicee resolution.
        mvCurrentScreenRatio = (float)Screen.width / Screen.height;
        // resolution factor which refference by every UI sprite for adjust their scale and position if necessary.
        mfResolutionFactor = mvCurrentScreenRatio / mvDefaultRatio;
        
        mvObjPos = gameObject.transform.position;
        mvObjScale = gameObject.transform.localScale;

        if (_bAdjustSizeAccordingToScreenOnlyInX)
        {
            mvObjScale.x *= mfResolutionFactor;
            gameObject.transform.localScale = mvObjScale;
        }

        // If both size flags are set, X is multiplied twice.
        if (_bAdjustSizeAccordingToScreen)
        {
            mvObjScale.x *= mfResolutionFactor;
            mvObjScale.y *= mfResolutionFactor;
            gameObject.transform.localScale = mvObjScale;
        }
        if (_bAdjustPositionAccordingToScreen)
        {
            // Only X position is scaled, relative to world origin.
            mvObjPos.x *= mfResolutionFactor;
            gameObject.transform.position = mvObjPos;
        }
    }
}
