using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script is for testing the core.
/// </summary>
public class MainMenu : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
	
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// This is common method for button click from NGUI or from UGUI
    /// </summary>
    /// <param name="strVal">String value.</param>
    public void OnBtnClicked(string strVal)
    {
        // Only logs; no action is taken.
        Debug.Log("BtnClicked" + strVal);
    }
}
