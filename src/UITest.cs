using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script is only for testing the core.
/// </summary>
public class UITest : MonoBehaviour
{
    void Start()
    {
        // Requires prefabs named "MainMenu" and "SecondScreen" in the UIHandler list.
        UIHandler.ShowScreen("MainMenu");
    }
	
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            UIHandler.ShowScreen("SecondScreen");
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            UIHandler.ShowScreen("MainMenu");
        }
    }
}
