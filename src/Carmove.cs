/*
 * Moves the player car and scores the run each frame from on-screen pedal touches, arrow keys and
 * device tilt. Update writes the Rigidbody velocity from _fCarSpeed unless the main camera's
 * CamarFollowing reports pause. It then runs speed, steering, brake lights and touch input, and
 * afterwards scoring and HUD text. The pedal and horn objects exist only between ControlGameobj
 * and destroyControl, and the input code reaches them through mgoBrake, mgoAccelarator and
 * mgoHorn. A collision either ends the run, storing the score and per-mode high score in
 * PlayerPrefs, or drops speed to 10 and flashes the body.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Carmove : MonoBehaviour
{
	public GameObject _goBrake;
	public GameObject _goAccelarator;
	public GameObject _goHorn;
	public GameObject goBrakelight1;
	public GameObject goBrakelight2;
	public GameObject _goheadlight1;
	public GameObject _goheadlight2;
	public GameObject _goSmockTrail1;
	public GameObject _goSmockTrail2;
	private GameObject mgoBrake;
	private GameObject mgoAccelarator;
	private GameObject mgoHorn;
	public GameObject Guicamara;
	public GameObject _goNearMiss;
	public GameObject Body;

	private float TopSpeed;
	public float Distance;
	bool mbBlink = false;
	bool mbAccelarator = false;
	bool mbBrake = false;
	bool mbBrakelight = false;
	bool mglightOn = false;

	/// <summary>
	/// Internal speed unit; the HUD shows twice this value, and braking holds it at 10 or above.
	/// </summary>
	public float _fCarSpeed = 10f;
	private float CurrentAngle;
	public float AccRotate = 30f;
	/// <summary>
	/// Holds the finger id that pressed the accelerator, and -1 once any touch lifts.
	/// </summary>
	private int objTouchId = -1;
	private bool Blink = true;
	/// <summary>
	/// Static, so every instance shares it; true while the horn is held and cleared on release.
	/// </summary>
	public static bool BackMove;

	//Variables for Wheel collider 
	public WheelCollider wheelRL; 
	public WheelCollider wheelRR; 
	public WheelCollider wheelFL; 
	public WheelCollider wheelFR; 
	public Transform wheelRLTrans; 
	public Transform wheelRRTrans; 
	public Transform wheelFLTrans; 
	public Transform wheelFRTrans; 
	public float _SteeringLimit;
	public Texture2D Texture1;
	public Texture2D Texture2;
	public GameObject CarBody;
	//Score Settings


	public Text _SpeedText;
	public Text _DistanceText;
	public TextMesh _ScoreText;
	private float Score = 0;
	/// <summary>
	/// Seconds since the last near-miss combo step; Update clears the combo once this passes 5.
	/// </summary>
	private float mfNearMissTime = 0f;
	private int HighScore;
	/// <summary>
	/// Near-miss combo value: grows by 100 per scoring frame up to 1000 and is added whole to Score
	/// each time.
	/// </summary>
	private int miNearMissScore = 0;
	private int CurrentScore = 0;
	int i = 0;
	float DisplaySpeed=0;

	int Val = 0;
	float currentSteerAngel = 0f;
	Vector3 carVelocity;
	private float mfTargetSteering = 0.0f;

	private float lowestSteerAtSpeed= 45f;
	private float lowSpeedSteerAngel = 45f;
	private float highSpeedSteerAngel = 45f;
	private float maxReverseSpeed = 50f;

	void Start()
	{
		// Only a start value; PlayerAccelerometerControl overwrites it with 4 or 8 on every
		// unpaused frame.
		_SteeringLimit=GetComponent<Rigidbody>().velocity.magnitude;
		CurrentAngle = 0f;
		mfNearMissTime = 0f;
		miNearMissScore = 0;
		// Looked up by scene path; CarBlinking looks it up again if it is still null at that
		// point.
		CarBody = GameObject.Find ("Player1(Clone)/Body");
		// Reads the key without a mode suffix, while OnCollisionEnter reads and writes "HighScore"
		// followed by the Mode value.
		HighScore = PlayerPrefs.GetInt ("HighScore");
		carVelocity = transform.forward;
		this._fCarSpeed = 10f;
		BackMove = false;
		Guicamara = GameObject.Find ("HUD camara");
		mbAccelarator = false;
		TopSpeed = 150f;
		mbBrakelight = false;
		mglightOn = false;
		goBrakelight1.SetActive (false);
		goBrakelight2.SetActive (false);
		_goheadlight1.SetActive (false);
		_goheadlight2.SetActive (false);
		_goSmockTrail1.SetActive (false);
		_goSmockTrail2.SetActive (false);
		Score=0;
	}

	void Update()
	{
		// A near-miss run lapses after 5 s without another near miss, so the next one starts again
		// at 100.
		mfNearMissTime += Time.deltaTime;
		if(mfNearMissTime>5f)
		{
			mfNearMissTime=0f;
			miNearMissScore=0;
		}
		// World z divided by 1000 and shown as km: z = 2500 gives "2.5 km".
		Distance = transform.position.z / 1000;
		if(!Camera.main.GetComponent<CamarFollowing>().mbPause){
			// Only the z component is scaled by speed: at _fCarSpeed 40 facing straight ahead
			// vel.z = 20 * 40 / 80 = 10, while the sideways part from steering stays at 20 times
			// forward.x at any speed.
			Vector3 vel = transform.forward*20;
			vel.z = vel.z*_fCarSpeed/80;
			transform.GetComponent<Rigidbody>().velocity = vel;
			SetPlayerMove ();
			PlayerAccelerometerControl ();
			BrakelightFunction ();
		}else{
			// While paused the car is held still rather than left to physics.
			GetComponent<Rigidbody>().velocity =Vector3.zero;
		}
		if(!Camera.main.GetComponent<CamarFollowing>().mbPause){
			TouchControl ();
		}
		// Distance score only accrues above 50 on the HUD, that is _fCarSpeed over 25.
		// DisplaySpeed is refreshed only in ScoreDisplay, so this test uses the previous frame's
		// value.
		if(DisplaySpeed>50f)
		{
			ScoreAddition ();
		}
		if(_SpeedText != null)
		{
			ScoreDisplay ();
		}
	}




	/// <summary>
	/// Needs ControlGameobj to have run first, because the pedal instances are only created there.
	/// </summary>
	public void SetAcceleratorButton (bool val)
	{
		Debug.Log ("SetAcceleratorButton"+val);
		mgoAccelarator.GetComponent<BoxCollider> ().enabled = val;
		mgoBrake.GetComponent<BoxCollider> ().enabled = val;

	}

	/// <summary>
	/// Spins each wheel mesh by its collider's rpm: 120 rpm is 2 turns per second, so at 30 fps a
	/// frame adds 720 / 30 = 24 degrees. Both front meshes then take half of wheelFL's steer angle
	/// as their y angle.
	/// </summary>
	void RotationWheel()
	{

		//Rotating wheel 
		wheelFLTrans.Rotate (wheelFL.rpm/60*360*Time.deltaTime,0,0);
		wheelFRTrans.Rotate (wheelFR.rpm/60*360*Time.deltaTime,0,0);
		wheelRLTrans.Rotate (wheelRL.rpm/60*360*Time.deltaTime,0,0);
		wheelRRTrans.Rotate (wheelRR.rpm/60*360*Time.deltaTime,0,0);
		//Setting rotation axis 
		Vector3 temp=wheelFLTrans.localEulerAngles;
		temp.y=wheelFL.steerAngle/2-wheelFLTrans.localEulerAngles.z;
		wheelFLTrans.localEulerAngles=temp;
		Vector3 temp1=wheelFRTrans.localEulerAngles;
		temp1.y=wheelFL.steerAngle/2-wheelFRTrans.localEulerAngles.z;
		wheelFRTrans.localEulerAngles=temp1;
	}

	void SetPlayerMove ()
	{
		// Accelerates in two bands: +10 per second below 100, then +2 per second up to TopSpeed
		// (150). A speed of exactly 100 matches neither band.
		if(mbAccelarator|| Input.GetKey(KeyCode.UpArrow))
		{
			if (this._fCarSpeed < 100f) {
				this._fCarSpeed += 10f * Time.deltaTime;
			}
			else if(this._fCarSpeed > 100f && this._fCarSpeed < TopSpeed) {

				this._fCarSpeed  += 2f * Time.deltaTime;
			}
		}
		else if( _fCarSpeed>10f)
		{
			// Coasting above 10 loses 2 per second and eases the pitch tilt set by the touch
			// pedals back toward level.
			this._fCarSpeed -= 2f * Time.deltaTime;
			Quaternion targetAngle = transform.rotation;
			targetAngle.x = 0.0f;
			transform.rotation = Quaternion.Slerp(transform.rotation, targetAngle, Time.deltaTime*7.0f);
		}

		// Braking runs even if the accelerator is also held, so both can apply in the same frame.
		if(mbBrake || Input.GetKey(KeyCode.DownArrow))
		{
			mbBrakelight = true;
			if (this._fCarSpeed > 10f)
			{
				// The expression always reduces to 2 * 0.8 = 1.6 per frame, not per second: 50
				// becomes 48.4, and at 30 fps braking sheds about 48 per second.
				this._fCarSpeed -= this._fCarSpeed / (this._fCarSpeed / 2f) * 0.8f;
			}
			else
			{
				// Braking at or below 10 pins speed to exactly 10.
				this._fCarSpeed = 10f;
			}
		}
		else
		{
			mbBrakelight=false;
		}
	}

	void PlayerAccelerometerControl ()
	{
		// The Rigidbody velocity was just set in Update, so this picks 4 below 20 units per second
		// and 8 above.
		if (GetComponent<Rigidbody>().velocity.magnitude < 20f) {
			_SteeringLimit = 4f;
		} else {
			_SteeringLimit = 8f;
		}

		// Tests the previous frame's target, before it is recomputed below; the skid plays only
		// above speed 100 with a target beyond 6 either way.
		if (mfTargetSteering > 6f || mfTargetSteering < -6f) {
			if (_fCarSpeed > 100f) {
				SoundHandler.Instance.PlaySkidSound ();
			}
		}

		float angle = Input.acceleration.x;

		if(angle !=0.0f)
		{
			// Tilt scaled by 3 and the limit: tilt 0.5 with limit 8 gives a target of 12 degrees.
			mfTargetSteering = angle *3f * _SteeringLimit;
		}
		else
		{
			mfTargetSteering = 0.0f;
		}

		if (currentSteerAngel != mfTargetSteering)
		{
			// Closes a share of 5 * deltaTime of the gap each frame, about one sixth at 30 fps, so
			// the wheels ease toward the target instead of jumping.
			currentSteerAngel += (mfTargetSteering - currentSteerAngel) * Time.deltaTime * 5.0f;
			wheelFL.steerAngle = currentSteerAngel;
			wheelFR.steerAngle = currentSteerAngel;
		}

		// Heading is set outright to twice the steer angle, not added to, so levelling the device
		// straightens the car; roll is zeroed and pitch kept.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, currentSteerAngel * 2f, 0f);
	}

	void BrakelightFunction()
	{
		// Lights and smoke follow mbBrakelight, which SetPlayerMove recomputes every frame, so
		// they go off as soon as braking stops.
		if(mbBrakelight)
		{
			goBrakelight1.SetActive(true);
			goBrakelight2.SetActive(true);
			_goSmockTrail1.SetActive (true);
			_goSmockTrail2.SetActive (true);
		}
		else
		{
			goBrakelight1.SetActive(false);
			goBrakelight2.SetActive(false);
			_goSmockTrail1.SetActive (false);
			_goSmockTrail2.SetActive (false);
		}
	}

	void ScoreDisplay(){
		// HUD speed is double the internal speed, so 60 shows as "120 km/h"; Score is cut to a
		// whole number for display.
		DisplaySpeed = _fCarSpeed * 2;
		_SpeedText.text = " "+(int)DisplaySpeed + " km/h";
		_DistanceText.text  = "  " + Distance.ToString("0.0")+" km";
		_ScoreText.text=" "+(int)Score;
	}

	/// <summary>
	/// Shows the game-over screen after a 0.5 s delay; only the Mode 2 crash path uses it, and the
	/// others show it at once.
	/// </summary>
	IEnumerator OnGameOver()
	{
		yield return new WaitForSeconds (0.5f);
		UIHandler.ShowScreen ("GameOver");
	}

	void OnCollisionEnter(Collision col) 
	{
		if(col.gameObject.tag == "Obstacles")
		{
			// The crash rule depends on the stored Mode; other Mode values make obstacle hits do
			// nothing.
			if(PlayerPrefs.GetInt("Mode")==1)
			{
				// A hit above 40 (80 on the HUD) ends the run: pause, store YourScore plus Mode,
				// raise the per-mode high score if beaten, and remove the pedal controls. Slower
				// hits only cost speed.
				if (_fCarSpeed>40f){
					SoundHandler.Instance.PlayCrashSound ();
					Camera.main.GetComponent<CamarFollowing> ().mbPause=true;
					CurrentScore = (int)Score;
					PlayerPrefs.SetInt ("YourScore" + PlayerPrefs.GetInt ("Mode"), CurrentScore);
					HighScore = PlayerPrefs.GetInt ("HighScore"+ PlayerPrefs.GetInt ("Mode"));
					if (HighScore < CurrentScore) {
						HighScore = CurrentScore;
						PlayerPrefs.SetInt ("HighScore"+PlayerPrefs.GetInt ("Mode"), HighScore);
					}
					destroyControl ();
					UIHandler.ShowScreen ("GameOver");
				

				}else{
					Debug.Log ("blinking");
					Blink = true;
					this._fCarSpeed = 10f;
					if(Blink)
					{
						StartCoroutine (CarBlinking ());
					}

				}
			}
			else if (PlayerPrefs.GetInt("Mode")==2){
				// In Mode 2 any obstacle hit with x below 1 ends the run at any speed; this covers
				// the side ScoreAddition pays more for when x is below 0.
				if(transform.position.x<1f||_fCarSpeed>40f)
				{
					SoundHandler.Instance.PlayCrashSound ();
					Camera.main.GetComponent<CamarFollowing> ().mbPause=true;
					CurrentScore = (int)Score;
					PlayerPrefs.SetInt ("YourScore" + PlayerPrefs.GetInt ("Mode"), CurrentScore);
					HighScore = PlayerPrefs.GetInt ("HighScore"+ PlayerPrefs.GetInt ("Mode"));
					if (HighScore < CurrentScore) {
						HighScore = CurrentScore;
						PlayerPrefs.SetInt ("HighScore"+PlayerPrefs.GetInt ("Mode"), HighScore);
					}
					destroyControl ();
					StartCoroutine (OnGameOver ());
				}else{
					Debug.Log ("blinkingmode2");
					Blink = true;
					this._fCarSpeed = 10f;
					if(Blink)
					{
						StartCoroutine (CarBlinking ());
					}
				}
			}
		}
		else if(col.gameObject.name == "Chace_CAr(Clone)")
		{
			// The chase car is matched by its instance name and ends the run above speed 40 in
			// every mode.
			if (_fCarSpeed>40f){
				SoundHandler.Instance.PlayCrashSound ();
				Camera.main.GetComponent<CamarFollowing> ().mbPause=true;
				CurrentScore = (int)Score;
				PlayerPrefs.SetInt ("YourScore" + PlayerPrefs.GetInt ("Mode"), CurrentScore);
				HighScore = PlayerPrefs.GetInt ("HighScore"+ PlayerPrefs.GetInt ("Mode"));
				if (HighScore < CurrentScore) {
					HighScore = CurrentScore;
					PlayerPrefs.SetInt ("HighScore"+PlayerPrefs.GetInt ("Mode"), HighScore);
				}
				destroyControl ();
				UIHandler.ShowScreen ("GameOver");


			}else{
				Blink = true;
				this._fCarSpeed = 10f;
				if(Blink)
				{
					StartCoroutine (CarBlinking ());
				}

			}
		}

	}

	/// <summary>
	/// Mouse version of the pedals: pressing tilts the hit control to 30 degrees and sets its flag.
	/// Any button release clears both pedal flags and the horn lights, but only the control under
	/// the cursor at release is reset visually.
	/// </summary>
	void SpeedControl () {
		RaycastHit Hit;
		Ray ray = Guicamara.GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
		if (Input.GetMouseButtonDown(0) &&Physics.Raycast(ray, out Hit))
		{
			if(Hit.collider.name == "accelator(Clone)"&& mbAccelarator==false)
			{
				mbAccelarator = true;
				mgoAccelarator.transform.eulerAngles=new Vector3 (30f,0f,0f);

			}	
			else if(Hit.collider.name == "Brake(Clone)" && mbBrake==false)
			{
				mbBrake=true;
				mgoBrake.transform.eulerAngles = new Vector3 (30f,0f,0f);
			}
			else if (Hit.collider.name == "Horn(Clone)")
			{
				SoundHandler.Instance.PlayHornSound ();
				mgoHorn.GetComponent<Renderer> ().material.mainTexture = Texture2;
				mglightOn = true;
				BackMove = true;
				if (mglightOn == true) {
					_goheadlight1.SetActive (true);
					_goheadlight2.SetActive (true);
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			mbAccelarator = false; 
			mbBrake = false;

			if (Physics.Raycast(ray, out Hit))
			{
				if(Hit.collider.name == "accelator(Clone)")
				{
					mgoAccelarator.transform.eulerAngles = new Vector3(0f,0f,0f);
				}	
				else if(Hit.collider.name == "Brake(Clone)")
				{
					mgoBrake.transform.eulerAngles = new Vector3(0f,0f,0f);
				}
				else if(Hit.collider.name == "Horn(Clone)")
				{
					mgoHorn.GetComponent<Renderer> ().material.mainTexture = Texture1;
				}
			}
			_goheadlight1.SetActive (false);
			_goheadlight2.SetActive (false);

			BackMove = false;
			mglightOn = false;
		}
	}


	void ScoreAddition()
	{
		// Paused frames add nothing, which also freezes the score after a crash.
		if(Camera.main.GetComponent<CamarFollowing>().mbPause)
		{
			return;
		}
		// Looks up the object named "Nearpass" every frame; NearPass keeps MbNear true only until
		// its next Update.
		if(GameObject.Find("Nearpass").GetComponent<NearPass>().MbNear)
		{
			mfNearMissTime = 0f;
			// Each scoring frame with MbNear set raises the combo: the first near miss adds 100, a
			// second within 5 s adds 200, and so on up to 1000 each.
			if(miNearMissScore<1000)
			{
				miNearMissScore +=100;
			}
			Score +=miNearMissScore;
			// Spawns the _goNearMiss popup labelled with the points just added.
			GameObject _MSScore = Instantiate(_goNearMiss);
			_MSScore.GetComponent<TextMesh>().text = "+"+miNearMissScore;
		}
		else if(PlayerPrefs.GetInt("Mode")==1)
		{
			// Distance points scale with speed: at _fCarSpeed 50 and 30 fps a frame adds 50 *
			// (1/30) * 0.2, about 0.33, roughly 10 per second.
			Score +=_fCarSpeed*Time.deltaTime*0.2f;
		}
		else if(PlayerPrefs.GetInt("Mode")==2)
		{
			if(transform.position.x<0f)
			{
				// In Mode 2, driving with x below 0 earns 4.5 times the normal rate.
				Score +=_fCarSpeed*Time.deltaTime*0.9f;
			}
			else{
				Score +=_fCarSpeed*Time.deltaTime*0.2f;
			}
		}
	}

	/// <summary>
	/// Handles each touch on its own. A finger that stays or lifts re-raycasts every finger still
	/// down, so a pedal that no finger holds is released, even by a finger that slid off it.
	/// </summary>
	void TouchControl()
	{
		foreach (Touch tch in Input.touches) 
		{
			// A new touch presses the control under it: the accelerator pitches the car to -1
			// degree, the brake to 3 degrees with a sound, and the horn lights the headlamps only
			// while unpaused.
			if (tch.phase == TouchPhase.Began) 
			{
				RaycastHit Hit;
				Ray ray = Guicamara.GetComponent<Camera> ().ScreenPointToRay (tch.position);

				if(Physics.Raycast(ray, out Hit) && Hit.collider!=null)
				{
					if(Hit.collider.name == "accelator(Clone)" && mbAccelarator==false)
					{
						mbAccelarator = true;
						objTouchId = tch.fingerId;
						mgoAccelarator.transform.eulerAngles=new Vector3 (30f,0f,0f);
						Vector3 temp = transform.eulerAngles;
						temp.x = -1;

						transform.eulerAngles = temp;
					}	
					else if(Hit.collider.name == "Brake(Clone)" && mbBrake==false)
					{
						Vector3 temp = transform.eulerAngles;
						temp.x = 3;
						transform.eulerAngles = temp;
						SoundHandler.Instance.PlayBrakeSound ();
						mbBrake = true;
						mgoBrake.transform.eulerAngles = new Vector3 (30f,0f,0f);
					}
					else if (Hit.collider.name == "Horn(Clone)")
					{
						SoundHandler.Instance.PlayHornSound ();
						mgoHorn.GetComponent<Renderer> ().material.mainTexture = Texture2;
						if(Camera.main.GetComponent<CamarFollowing>().mbPause==false)
						{
							mglightOn = true;
							BackMove = true;
							if (mglightOn == true) {
								_goheadlight1.SetActive (true);
								_goheadlight2.SetActive (true);
							}
						}
					}
				}
			}
			else if (tch.phase == TouchPhase.Moved)
			{
				// Sliding onto a pedal engages it without the tilt, pitch or sound that a fresh
				// press gives.
				RaycastHit Hit;
				Ray ray = Guicamara.GetComponent<Camera> ().ScreenPointToRay (tch.position);
				if(Physics.Raycast(ray, out Hit) && Hit.collider!=null)
				{
					if(Hit.collider.name == "accelator(Clone)" && mbAccelarator==false)
					{
						mbAccelarator = true;
						objTouchId = tch.fingerId;
					}	
					else if(Hit.collider.name == "Brake(Clone)" && mbBrake==false)
					{
						mbBrake = true;
					}
					else if (Hit.collider.name == "Horn(Clone)" && Camera.main.GetComponent<CamarFollowing>().mbPause == false)
					{
						mglightOn = true;
						BackMove = true;
						if (mglightOn == true) {
							_goheadlight1.SetActive (true);
							_goheadlight2.SetActive (true);
						}
					}
				}
			}
			else if (tch.phase == TouchPhase.Ended || tch.phase == TouchPhase.Canceled)
			{
				RaycastHit Hit;
				Ray ray = Guicamara.GetComponent<Camera> ().ScreenPointToRay (tch.position);
				if(Physics.Raycast(ray, out Hit) && Hit.collider!=null )
				{
					if(Hit.collider.name == "accelator(Clone)"&& mbAccelarator ==true)
					{
						mgoAccelarator.transform.eulerAngles = new Vector3(0,0,0);
						mbAccelarator = false;
						Vector3 temp = transform.eulerAngles;
						temp.x = 0;
						transform.eulerAngles = temp;
					}	
					else if(Hit.collider.name == "Brake(Clone)" && mbBrake==true)
					{
						mgoBrake.transform.eulerAngles = new Vector3(0,0,0);
						mbBrake = false;
						Vector3 temp = transform.eulerAngles;
						temp.x = 0;
						transform.eulerAngles = temp;
					}
					else if(Hit.collider.name == "Horn(Clone)")
					{
						mgoHorn.GetComponent<Renderer> ().material.mainTexture = Texture1;
					}
				}

				// Any lifted finger clears the horn state, wherever it lifted.
				objTouchId = -1;
				_goheadlight1.SetActive (false);
				_goheadlight2.SetActive (false);
				mglightOn = false;
				BackMove = false;
			}
			// Runs for Stationary touches too, so the re-check repeats every frame a finger rests
			// on the screen.
			if(tch.phase != TouchPhase.Began && tch.phase != TouchPhase.Moved)
			{
				var WhenAccPressed = false;
				var WhenBrakePressed = false;
				var WhenHornPressed = false;
				foreach (Touch held in Input.touches)
				{
					RaycastHit Hit;
					Ray ray = Guicamara.GetComponent<Camera> ().ScreenPointToRay (held.position);
					if(held.phase != TouchPhase.Ended && held.phase != TouchPhase.Canceled && Physics.Raycast(ray, out Hit) && Hit.collider!=null)
					{
						// A pedal counts as held only if its flag is already set, so a resting
						// finger never engages a pedal here; it only keeps one pressed.
						if(Hit.collider.name == "accelator(Clone)"&& mbAccelarator ==true)
						{
							WhenAccPressed=true;
						}	
						else if(Hit.collider.name == "Brake(Clone)" && mbBrake==true)
						{
							WhenBrakePressed=true;
						}
						else if(Hit.collider.name == "Horn(Clone)")
						{
							WhenHornPressed=true;
						}
					}
				}

				// Releasing zeroes the x component of the rotation quaternion, levelling the pitch
				// set when the pedal was pressed.
				if(WhenAccPressed==false)
				{
					mgoAccelarator.transform.eulerAngles = new Vector3(0,0,0);
					mbAccelarator = false;
					Quaternion temp = transform.rotation;
					temp.x = 0;
					transform.rotation = temp;
				}

				if(WhenBrakePressed==false)
				{
					mgoBrake.transform.eulerAngles = new Vector3(0,0,0);
					mbBrake = false;
					Quaternion temp = transform.rotation;
					temp.x = 0;
					transform.rotation = temp;
				}

				if(WhenHornPressed==false)
				{
					mgoHorn.GetComponent<Renderer> ().material.mainTexture = Texture1;
					_goheadlight1.SetActive (false);
					_goheadlight2.SetActive (false);
					mglightOn = false;
					BackMove = false;
				}
			}
		}
	}


	/// <summary>
	/// Called by GameplayHandler right after it creates the car; the horn starts with Texture1, its
	/// released look.
	/// </summary>
	public void ControlGameobj()
	{
		mgoBrake = Instantiate(_goBrake);
		mgoAccelarator = Instantiate(_goAccelarator);
		mgoHorn= Instantiate(_goHorn);
		mgoHorn.GetComponent<Renderer> ().material.mainTexture = Texture1;
	}
	/// <summary>
	/// Each control is nulled after Destroy, so a second call, as from GameplayHandler.OnDestroy
	/// after a crash, does nothing.
	/// </summary>
	public void destroyControl()
	{
		if (mgoBrake != null) {
			Destroy (mgoBrake);
			mgoBrake = null;
		}

		if (mgoAccelarator != null) {
			Destroy (mgoAccelarator);
			mgoAccelarator = null;
		}

		if (mgoHorn != null) {
			Destroy (mgoHorn);
			mgoHorn = null;
		}
	}

	/// <summary>
	/// Each pass hides the body for 0.05 s, shows it after another 0.05 s, and restarts itself
	/// while Blink holds. Val counts passes: at 10 Blink turns false and Val resets, so one hit
	/// gives 10 flashes over about one second.
	/// </summary>
	IEnumerator CarBlinking()
	{
		if (CarBody != null) {

			if(Blink)
			{
				Val ++;
			}
			if (Val < 10) {
				Blink = true;
			} else {
				Blink = false;
				Val = 0;
			}
			yield return new WaitForSeconds (0.05f);
			CarBody.GetComponent<Renderer> ().enabled = false;
			yield return new WaitForSeconds (0.05f);
			CarBody.GetComponent<Renderer> ().enabled = true;

			if(Blink)
			{
				StartCoroutine (CarBlinking ());
			}
		} else {

			// Retries the lookup and starts blinking only if the body is now found; otherwise this
			// hit gives no flash.
			CarBody = GameObject.Find ("Player1(Clone)/Body");
			if (Blink&& CarBody != null) {
				StartCoroutine (CarBlinking ());
			}
		}
	}
}
