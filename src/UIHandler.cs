using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// This script is added to the UIHandler game object in scene.
/// This will manage core UI for game.
/// This script is dynamic and work for NGUI as well as for UGUI.
/// </summary>
public class UIHandler : MonoBehaviour
{
    /// <summary>
    /// This will give screen in sequence.
    /// You need to add the UI in order you play the game.
    /// For Example: if you have MainMenu screen and then gameplay screen then your order should be first add 
    /// MainMenu UI and then Gameplay UI. Same process for high scroe and setting UI.
    /// </summary>
    public List<GameObject> _lsUIList = new List<GameObject>();

    /// <summary>
    /// Reference to current screen
    /// </summary>
    GameObject mgoCurrentScreen;

    static UIHandler mUIHandler;

    void Awake()
    {
        // Static reference used by ShowScreen; calling ShowScreen before this Awake throws.
        mUIHandler = this;
        if(mgoCurrentScreen != null)
        {
            Destroy(mgoCurrentScreen);
        }

        // The first list entry is always shown at startup, so the list must not be empty.
        mgoCurrentScreen = Instantiate(_lsUIList[0]);
    }

    public static void ShowScreen(string str)
    {
        // Screens are looked up by prefab name, so the string must match a prefab name exactly.
        mUIHandler.DisplayScreen(str);
    }

    void DisplayScreen(string str) //MainMenu // GamePlay // HighScore
    {
       for(int iCount = 0; iCount < _lsUIList.Count; iCount++)
        {
            Debug.Log(str + " " + _lsUIList[iCount].gameObject.name);
            // A name with no match leaves the current screen in place; duplicate names end with
            // the last match shown.
            if(_lsUIList[iCount].gameObject.name == str)
            {
                /*
                 Check where current screen is exist or not.
                 If yes then remove it from Heirarchy.
                 */
                if(mgoCurrentScreen != null)
                {
                    // The previous screen is destroyed rather than hidden, so its state is lost on
                    // every switch.
                    Destroy(mgoCurrentScreen);
                }
                // Create screen and instantiate it.
                mgoCurrentScreen = Instantiate(_lsUIList[iCount]);
            }
        }
    }
}
