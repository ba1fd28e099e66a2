using UnityEngine;

public class CarSelection : MonoBehaviour 
{

	public GameObject _goStage;						// Asssign the gameobject from the Resource file
	bool MouseTouch;
	GameObject mgStage;

	public GameObject _Ferrari;			// Assign the gameobject
	public GameObject _goSoundOn;

	public GameObject _goSoundOff;

	public GameObject Dirlight;

	public Material mtFerrai;

	public Texture2D[] Colors;

	int CarClr;
	public int ColorCode;//it will be used for sin of the player

	private float RotationSpeed = 5.0f;		//ROtation speed of the car in the option selection screen

	/// <summary>
	/// The menu's sound buttons and the saved colour are restored at start. The scene light and
	/// dust storm are switched off here and switched back on in OnDestroy.
	/// </summary>
	void Start () 
	{
		this.gameObject.GetComponent<Canvas>().worldCamera=GameObject.Find("HUD camara").GetComponent<Camera>();	
		CarClr=PlayerPrefs.GetInt("CarClr");
		Dirlight=GameObject.Find("Directional light");
		Dirlight.SetActive(false);

		Displaying();
		ColorSelection();

		GameObject.Find("Dust Storm").GetComponent<ParticleEmitter>().enabled=false;
		SetSound();
		UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null);
	}

	void Update()
	{
		if(mgStage!=null)
		{
			if(!MouseTouch)						// this is for the constant rotation of the 3d model in the option screen						
			{	
			mgStage.transform.Rotate(0,0,30*Time.deltaTime);
			}
			else
			{
			// While dragging, the stand turns with horizontal mouse or touch movement; otherwise
			// it spins at 30 degrees per second.
			mgStage.transform.Rotate (0,0, Input.GetAxis("Mouse X")*  ( -RotationSpeed * Time.timeScale/5 )) ;	//Thismakes to controll the rotation tp 360 degree while rotating the 3d model based on mouse input or swip on phone screen
			}
			if(Input.GetMouseButtonDown(0))
			{
				// A drag only starts from a press in the 150-pixel band just below mid-screen.
				if(Input.mousePosition.y< Screen.height/2)						
				{
						if(Input.mousePosition.y>Screen.height/2 - 150)
						{
							MouseTouch=true;
						}
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				MouseTouch=false;
			}
		}
	}

	void Displaying()					//Instantiates the prefab
	{
		mgStage=Instantiate(_goStage);
		if(mgStage!=null)
		{
			_Ferrari=GameObject.Find("CarStand(Clone)/Model/ShowCar/Body");				//This  findes the particular gameobject 
			mtFerrai=_Ferrari.GetComponent<Renderer>().material;
		}
	}


	/// <summary>
	/// Buttons are matched by GameObject name, so renaming a button in the scene breaks its
	/// handler.
	/// </summary>
	public void OnButtonClick(GameObject goButton)
	{
		string _ButtonName=goButton.name;

		if(_ButtonName=="Red")
		{
			CarClr=1;
			PlayerPrefs.SetInt("CarClr",CarClr);					//this PlayerRef is used store the value to mobile players database where the data wont be deleted even closing the other sessions.
			ColorSelection();
		}

		else if(_ButtonName == "Green")
		{
			CarClr=2;
			PlayerPrefs.SetInt("CarClr",CarClr);
			ColorSelection();
		}

		else if(_ButtonName == "Blue")
		{
			CarClr=3;
			PlayerPrefs.SetInt("CarClr",CarClr);	
			ColorSelection();
		}

		else if(_ButtonName == "Yellow")
		{
			CarClr=4;
			PlayerPrefs.SetInt("CarClr",CarClr);
			ColorSelection();
		}

		else if(_ButtonName == "Back")
		{
			SoundHandler.Instance.PlayButtonSound();
			UIHandler.ShowScreen("MenuScreen"); 
			Destroy(mgStage);
		}

		else if(_ButtonName == "SoundOn")
		{
			PlayerPrefs.SetInt("Sound",1);                                              // used for save and load process
			SetSound();
		}
		else if(_ButtonName == "SoundOff")
		{
			PlayerPrefs.SetInt("Sound",0);
			SetSound();
		}
	}

	void OnDestroy()
	{
		GameObject.Find("Dust Storm").GetComponent<ParticleEmitter>().enabled=true;
		Dirlight.SetActive(true);
	}

	void ColorSelection()												//changing of the car texture based on CarClr (the colour number) to the player providingthemthe freedom.
	{
		// The colour codes do not follow the array order: 2 (Green) uses Colors[2] and 3 (Blue)
		// uses Colors[1]. MenuCarmanager uses the same mapping, so keep the two in step.
		switch(CarClr)
		{

		case 1:
			mtFerrai.mainTexture=Colors[0];
			break;
		case 2:
			mtFerrai.mainTexture=Colors[2];
			break;
		case 3:
			mtFerrai.mainTexture=Colors[1];
			break;
		case 4:
			mtFerrai.mainTexture=Colors[3];
			break;

		}
	}
	void SetSound()

	{
		// Sound 0 means muted. The visible button offers the opposite state, so SoundOn shows
		// while muted.
		if( PlayerPrefs.GetInt("Sound") == 0)
		{
		SoundHandler.Instance.PauseBackGroundSound();
		_goSoundOn.SetActive(true);
		_goSoundOff.SetActive(false);
		}
		else
		{
		SoundHandler.Instance.PlayBackGroundSound();
		_goSoundOn.SetActive(false);
		_goSoundOff.SetActive(true);
		}
	}

	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UIHandler.ShowScreen("MenuScreen");
			Destroy(mgStage);
		}
	}
}
