/*
 * Shows the finished run's score and the best score for the current mode, reports the score
 * outward, then chooses between a rate popup and a full-screen ad. The Playagain button and Escape
 * both clear the follow camera's pause flag, move the camera back to its start position, call
 * UnloadGame before LoadGame, and show the HUD. Mainmenu unloads without reloading, and Exit
 * unloads before quitting.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

	GameObject mgoGamemanager;

	public Text HighScore;//The text to point to

	public Text _HighScore;//The text to point to

	int	miScore;	

	void Start()
	{
		this.gameObject.GetComponent<Canvas>().worldCamera=GameObject.Find("HUD camara").GetComponent<Camera>();	
		// Score keys carry the mode number, so in Mode 2 this reads "YourScore2" and the best
		// score comes from "HighScore2".
		miScore=PlayerPrefs.GetInt("YourScore"+PlayerPrefs.GetInt("Mode"));
		HighScore.text=("Your Score:"+miScore);

		_HighScore.text=("Best Score:"+PlayerPrefs.GetInt("HighScore"+PlayerPrefs.GetInt("Mode")));
		mgoGamemanager=GameObject.Find("GameManager");

		UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null);
		UnityInteractor.Send(eInteractionType.eSUBMIT_SCORE, PlayerPrefs.GetInt("Mode").ToString(),PlayerPrefs.GetInt("YourScore"+PlayerPrefs.GetInt("Mode")).ToString());

        // RateCount starts at 3 on first launch (set by MenuScreen). The first game over brings it
        // to 4 and shows an ad. The second reaches 5, shows the rate popup and resets the count to
        // 0, so the popup then comes every fifth game over.
        PlayerPrefs.SetInt("RateCount", PlayerPrefs.GetInt("RateCount") + 1);
		
        if (PlayerPrefs.GetInt("RateCount") == 5)
        {
            PlayerPrefs.SetInt("RateCount", 0);
			UnityInteractor.Send(eInteractionType.eSHOW_RATE_POPUP, null);
        }
		else
		{
            UnityInteractor.Send(eInteractionType.eSHOW_FULL_SCREEN_AD, null);
		}
	}
public void OnButtonClick(GameObject goButton)
{
	string _ButtonName=goButton.name;
	if(_ButtonName == "Playagain")
	{
		SoundHandler.Instance.PlayButtonSound();	
		if(Camera.main.GetComponent<CamarFollowing>().mbPause)
		{
			Camera.main.GetComponent<CamarFollowing>().mbPause=false;
		}
		Camera.main.transform.position=new Vector3(0,4,-9.5f);
		mgoGamemanager.GetComponent<GameManager>().UnloadGame();
		mgoGamemanager.GetComponent<GameManager>().LoadGame();
		UIHandler.ShowScreen("HUDmanager"); 
	}

	else if(_ButtonName == "Mainmenu")
	{
		SoundHandler.Instance.PlayButtonSound();
		
		Camera.main.transform.position=new Vector3(0,4,-9.5f);
		mgoGamemanager.GetComponent<GameManager>().UnloadGame();
		UIHandler.ShowScreen("MenuScreen");
	}

	else if(_ButtonName == "Exit")
	{
		mgoGamemanager.GetComponent<GameManager>().UnloadGame();
		Application.Quit();
		Debug.Log("Exiting");
	}

	else if(_ButtonName =="Share")
	{
		UnityInteractor.Send(eInteractionType.eSHARE_SOCIAL, null, miScore.ToString());
	}
}

	void LateUpdate()
	{
		// Escape restarts the run exactly as Playagain does, only without the button sound.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Camera.main.GetComponent<CamarFollowing>().mbPause)
			{
				Camera.main.GetComponent<CamarFollowing>().mbPause=false;
			}
			Camera.main.transform.position=new Vector3(0,4,-9.5f);
			mgoGamemanager.GetComponent<GameManager>().UnloadGame();
			mgoGamemanager.GetComponent<GameManager>().LoadGame();
			UIHandler.ShowScreen("HUDmanager");
		}
	}

}
