/*
 * Builds the main menu. It spawns a background that is destroyed along with this screen, writes
 * first-launch defaults, starts the menu music and hides the banner. Both mode buttons store Mode,
 * unload any running game, clear the camera's pause flag, reload, and switch to the HUD. The other
 * buttons open car selection or pass leaderboard and more-games requests outward.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScreen : MonoBehaviour {

	public GameObject _goMenuBg;

	GameObject mgoMenuBg;

	void Start()
	{		
		this.gameObject.GetComponent<Canvas>().worldCamera=GameObject.Find("HUD camara").GetComponent<Camera>();	
		mgoMenuBg=Instantiate(_goMenuBg);

		// FirstTime reads 0 until it is set, so the defaults apply once: sound on, car colour 4,
		// and RateCount 3, so GameOver shows its first rate popup on the second game over.
		if(PlayerPrefs.GetInt("FirstTime") !=1)
		{
			PlayerPrefs.SetInt("FirstTime",1);
			PlayerPrefs.SetInt("Sound",1);
			PlayerPrefs.SetInt("FirstTime",1);
			PlayerPrefs.SetInt("CarClr",4);
            PlayerPrefs.SetInt("RateCount", 3);
		}
	SoundHandler.Instance.MenuBackGround();

		UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null);
	}

	public void OnButtonClick(GameObject goButton)
	{
		string _ButtonName=goButton.name;

		if(_ButtonName == "Mode1")
		{
			SoundHandler.Instance.PlayButtonSound();
			// GameOver uses the stored Mode to build its score keys, and ObstacleManager reads it
			// in Start.
			PlayerPrefs.SetInt("Mode",1);


			GameObject.Find("GameManager").GetComponent<GameManager>().UnloadGame();

			if(Camera.main.GetComponent<CamarFollowing>().mbPause)
			{
				Camera.main.GetComponent<CamarFollowing>().mbPause=false;
			}

			GameObject.Find("GameManager").GetComponent<GameManager>().LoadGame();
			UIHandler.ShowScreen("HUDmanager");
		}

		else if(_ButtonName == "Mode2")
		{
			SoundHandler.Instance.PlayButtonSound();
			PlayerPrefs.SetInt("Mode",2);


			GameObject.Find("GameManager").GetComponent<GameManager>().UnloadGame();
			if(Camera.main.GetComponent<CamarFollowing>().mbPause)
			{
				Camera.main.GetComponent<CamarFollowing>().mbPause=false;
			}

			GameObject.Find("GameManager").GetComponent<GameManager>().LoadGame();
			UIHandler.ShowScreen("HUDmanager");
		}

		else if(_ButtonName == "Option")
		{
			SoundHandler.Instance.PlayButtonSound();
			UIHandler.ShowScreen("CarSelection");
		}

		else if(_ButtonName == "LeaderBoard")
		{
			SoundHandler.Instance.PlayButtonSound();
			UnityInteractor.Send(eInteractionType.eSHOW_SCORE, null);      
		}
		
		else if(_ButtonName == "MoreGames")
		{
			SoundHandler.Instance.PlayButtonSound();
			UnityInteractor.Send(eInteractionType.eMORE_GAMES, null);      
		}
	}	
	void OnDestroy()
	{
		Destroy(mgoMenuBg);
	}

	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
