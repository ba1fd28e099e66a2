/*
 * Colours the menu car from the saved CarClr and sends random obstacle vehicles from z = 40 toward
 * the camera, counted in frames rather than seconds.
 */
using UnityEngine;

public class MenuCarmanager : MonoBehaviour {

public GameObject[] Obstacles;

public Material _ferrari;

public Texture2D[] Colors;

int Clr;

int timer;

	void Start () 
	{
		Clr=PlayerPrefs.GetInt("CarClr");
		timer=0;
		ColorChanging();
	}
	
	void Update () 
	{
		// The timer climbs to 101 and spawns on the next frame, so one vehicle appears every 102
		// frames.
		if(timer>100)
	{
		GenarateObj();
		timer=0;
	}
		else
		{
			timer++;	
		}
	}

	void GenarateObj()
	{

		Vector3 _pos=new Vector3(0,0,40);
		GameObject Vehicle=Instantiate(Obstacles[Random.Range(0,Obstacles.Length)]);
		_pos.y=-2.2f+ Vehicle.transform.GetComponent<Renderer>().bounds.size.y/2;
		// Integer Random.Range excludes its top value, so x is -1, 0, 1 or 2.
		_pos.x=Random.Range(-1,3);
		Vehicle.transform.position=_pos;
		Vehicle.transform.GetComponent<Rigidbody>().velocity=-this.transform.forward*10;
		Vehicle.transform.parent = this.gameObject.transform;
	}

	void ColorChanging()
	{
		switch(Clr)
		{
		case 1:
			_ferrari.mainTexture=Colors[0];
			break;
		case 2:
			_ferrari.mainTexture=Colors[2];
			break;
		case 3:
			_ferrari.mainTexture=Colors[1];
			break;
		case 4:
			_ferrari.mainTexture=Colors[3];
			break;

		}
	}
}
