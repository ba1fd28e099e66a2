/*
 * Sets up one run: creates the player car and its on-screen controls, then the road generator and
 * obstacle manager, both given that car, points the camera at it, applies the chosen body texture,
 * and in Mode 1 adds the rival car. OnDestroy removes each of them, taking the car's controls away
 * before the car.
 */
using UnityEngine;

public class GameplayHandler : MonoBehaviour {
	//Initialzation stuff
	public GameObject _goCar;
	public GameObject _goPathGenarator;
	public GameObject _goObstacleManager;
	public GameObject _goHUDmanager;
	public GameObject _goRevalCar;

	private GameObject mgoCar;
	private GameObject mgoPathGenarator;
	private GameObject mgoObstaclemanager;
	private GameObject mgoSoundHadler;
	private GameObject mgoRevalCar;
	/// <summary>
	/// Changing mainTexture on this material asset recolours every renderer that shares it.
	/// </summary>
	public Material mtFerrai;
	public Texture2D[] Colors;
	private int miBodyClr;
	// Use this for initialization
	void Start () {
		miBodyClr = PlayerPrefs.GetInt ("CarClr");
		// LoadPlayer must come first, since PathCreation and ObstacleCreation hand mgoCar to their
		// components.
		LoadPlayer ();
		//Load Path and obstacle
		PathCreation ();
		ObstacleCreation ();
		ColorSelection ();
		if (PlayerPrefs.GetInt ("Mode") == 1) {
			LoadRevalCar ();
		}
	}

	void LoadPlayer()
	{
		mgoCar = Instantiate(_goCar);
		mgoCar.GetComponent<Carmove>().ControlGameobj();
	}
	void PathCreation()
	{
		mgoPathGenarator =  Instantiate (_goPathGenarator);
		mgoPathGenarator.GetComponent<Pathcreation> ()._goCar = mgoCar;
		mgoPathGenarator.GetComponent<Pathcreation> ().LoadRoad ();
		Camera.main.GetComponent<CamarFollowing> ()._goCar = mgoCar;
	}
	void ObstacleCreation ()
	{
		mgoObstaclemanager = Instantiate (_goObstacleManager);
		mgoObstaclemanager.GetComponent<ObstacleManager> ()._goCar = mgoCar;
	}

	void OnDestroy() {
		if (mgoCar != null) {
			mgoCar.GetComponent<Carmove>().destroyControl();
			Destroy (mgoCar);
			mgoCar = null;
		}
		if (mgoPathGenarator != null) {
			Destroy (mgoPathGenarator);
			mgoPathGenarator = null;	
		}
		if (mgoObstaclemanager != null) {
			Destroy (mgoObstaclemanager);
			mgoObstaclemanager = null;
		}
		if (mgoRevalCar != null) {
			Destroy (mgoRevalCar);
			mgoRevalCar = null;
		}
	}
	void  ColorSelection()
	{
		// CarClr values 1 to 4 pick Colors[0] to Colors[3]; any other value, including 0 when the
		// key was never saved, keeps the material's current texture.
		switch(miBodyClr)
		{
		case 1:
			mtFerrai.mainTexture = Colors [0];
			break;
		case 2:
			mtFerrai.mainTexture = Colors [1];
			break;
		case 3:
			mtFerrai.mainTexture = Colors [2];
			break;
		case 4:
			mtFerrai.mainTexture = Colors [3];
			break;
		}
	}

	void LoadRevalCar (){
		mgoRevalCar = Instantiate (_goRevalCar);
	}
}
