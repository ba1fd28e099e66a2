/*
 * Aims the HUD canvas at the HUD camera, starts the background music and the bottom banner, and
 * hands the speed and distance Text fields to the player's Carmove. The pause button and Escape
 * take the same path: pause through the camera, then show the Pause screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HUDmanager : MonoBehaviour 
{
	public GameObject _goSpeed;

	public GameObject _goDistance;
	
	GameObject mgoPlayer;

	void Start()
	{	this.gameObject.GetComponent<Canvas>().worldCamera=GameObject.Find("HUD camara").GetComponent<Camera>();	
		SoundHandler.Instance.PlayBackGroundSound();
		StartCoroutine(SetText());

		UnityInteractor.Send(eInteractionType.eSHOW_BANNER_BOTTOM_AD, null);
	}

	IEnumerator SetText()
	{
		// Waits half a second before looking up Player1(Clone) by name. If that object does not
		// exist yet, Find returns null and the next line throws.
		yield return new WaitForSeconds(0.5f);
		mgoPlayer=GameObject.Find("Player1(Clone)");
		mgoPlayer.GetComponent<Carmove>()._SpeedText=_goSpeed.GetComponent<Text>();
		mgoPlayer.GetComponent<Carmove>()._DistanceText=_goDistance.GetComponent<Text>();
	}

	public void OnButtonClick(GameObject goButton)
	{
		string _ButtonName=goButton.name;

		if(_ButtonName == "pause")
			{
				Camera.main.GetComponent<CamarFollowing>().OnpauseButtonClick();
				UIHandler.ShowScreen("Pause"); 	
			Debug.Log("Pausescreen");
			}

		if(_ButtonName == "horn")
		{
				Debug.Log("horn");
		}
	}

	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Camera.main.GetComponent<CamarFollowing>().OnpauseButtonClick();
			UIHandler.ShowScreen("Pause"); 	
		}
	}

	void OnApplicationPause()
	{
	}


}
