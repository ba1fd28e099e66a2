using UnityEngine;

public class TyreRotation : MonoBehaviour 
{

	public GameObject _goPlayer;

	// Referance to the player
	//because the object is dirrectly infront of the player
	//so the player speed value is constintly used insted of creating Rigidbody

	float RSpeed;						// Representation of RPM	

	void Update () 
	{
		// The tyre is expected to be a child of the player car; its speed is read each frame so
		// the tyre needs no Rigidbody of its own.
		_goPlayer=this.transform.parent.gameObject;					//To get the player object as the tyre is the child of the player
		if(_goPlayer!=null)
		{
			RSpeed=_goPlayer.GetComponent<Carmove>()._fCarSpeed;
		}
		if(!Camera.main.GetComponent<CamarFollowing>().mbPause)			//This is to freez the world within the context of time  when the game is paused
		{
	 		// Spins about local z in degrees per frame, half the car speed, so spin rate is tied
	 		// to frame rate.
	 		this.transform.Rotate(new Vector3(0,0,-(RSpeed/2)));	
		}
	}
}
