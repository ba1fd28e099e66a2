/*
 * Drives the pause screen. On start it binds its canvas to the HUD camera, finds the GameManager
 * object and asks for the banner ad to be hidden and a full-screen ad shown, which UnityInteractor
 * may drop. Button clicks are routed by the clicked object's name to restart the game, return to
 * the menu, open car selection or resume, each ending with UIHandler.ShowScreen swapping screens.
 * Escape acts like Home, without the button sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public GameObject mgoGamemanager;
    void Start()
    {
        gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUD camara").GetComponent<Camera>();
        mgoGamemanager = GameObject.Find("GameManager");
        UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD);
        UnityInteractor.Send(eInteractionType.eSHOW_FULL_SCREEN_AD);
    }
    /// <summary>
    /// call when any button clicked
    /// </summary>
    /// <param name="goButton"></param>
    public void OnButtonClick(GameObject goButton)
    {
        /*
       Home - go back at homescreen
        Playagain - reload the current level and start game again
       */
        string strName = goButton.name;
        // Unloading before loading restarts the level; the camera's pause flag is cleared directly
        // here, while Continue goes through OnpauseButtonClick.
        if (strName == "Playagain")
        {
            mgoGamemanager.GetComponent<GameManager>().UnloadGame();
            mgoGamemanager.GetComponent<GameManager>().LoadGame();
            Camera.main.GetComponent<CamarFollowing>().mbPause = false;
            UIHandler.ShowScreen("HUDmanager");
        }

        if (strName == "Home")
        {
            SoundHandler.Instance.PlayButtonSound();
            // Puts the camera back at a fixed position before the menu screen is shown.
            Camera.main.transform.position = new Vector3(0,4,-9.5f);
            mgoGamemanager.GetComponent<GameManager>().UnloadGame();
            UIHandler.ShowScreen("MenuScreen"); 
        }

        if (strName == "Option")
        {
            SoundHandler.Instance.PlayButtonSound();
            Camera.main.transform.position = new Vector3(0, 4, -9.5f);
            UIHandler.ShowScreen("CarSelection");
        }

        if (strName == "Continue")
        {
            SoundHandler.Instance.PlayButtonSound();
            Camera.main.GetComponent<CamarFollowing>().OnpauseButtonClick();
            UIHandler.ShowScreen("HUDmanager");

        }
    }

    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Camera.main.transform.position = new Vector3(0, 4, -9.5f);
            mgoGamemanager.GetComponent<GameManager>().UnloadGame();
            UIHandler.ShowScreen("MenuScreen");
        }
    }
}
