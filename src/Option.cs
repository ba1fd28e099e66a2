using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;

/// <summary>
/// This script is attached to Option screen and its all button.
/// </summary>
public class Option : MonoBehaviour
{
    void Start()
    {
            
     }
    /// <summary>
    /// call when any button clicked
    /// </summary>
    /// <param name="goButton"></param>
    public void OnButtonClick(GameObject goButton)
    {
        // The button's GameObject name selects the action, so renaming a button in the scene
        // silently disables it; unmatched names do nothing.
        string strName = goButton.name;
        if (strName == "Sound")
        {
            // Sound and Accelrometer both only switch to the GameplayHandler screen here.
            UIHandler.ShowScreen("GameplayHandler");
        }
        if (strName == "Accelrometer")
        {
            UIHandler.ShowScreen("GameplayHandler");
        }
        if (strName == "Home")
        {
            UIHandler.ShowScreen("MenuScreen");
        }
    }
}
