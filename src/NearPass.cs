/*
 * Flags near passes: entering an Obstacles trigger plays a sound, places a one-second spark 1 unit
 * toward the obstacle's side, and sets MbNear, which Carmove scores.
 */
using UnityEngine;


public class NearPass : MonoBehaviour {

	public bool MbNear=false;
	int colTimer=0;
	float ColposX;
	public GameObject _goSpark;
	// Use this for initialization
	void Start () {
		MbNear = false;
		colTimer = 3;
	}
	
	// Update is called once per frame
	void Update () {
		// colTimer rests at 3; a trigger raises it to 4 with MbNear set, and the next Update sees
		// 4, clears MbNear and returns it to 3, so MbNear lasts only until this Update runs.
		if(colTimer>3)
		{
			MbNear=false;
			colTimer=3;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Obstacles")
		{
			SoundHandler.Instance.PlayNearMissSound ();
			Vector3 targetpos = transform.position;
			ColposX = other.gameObject.transform.position.x;
			GameObject Spark = Instantiate (_goSpark);
			Destroy (Spark, 1f);
			if(ColposX>targetpos.x)
			{
				targetpos.x = transform.position.x + 1f;
				Spark.transform.position = targetpos;
			}
			else{
				targetpos.x = transform.position.x - 1f;
				Spark.transform.position = targetpos;
			}
			if(colTimer<4)
			{
				MbNear=true;
				colTimer ++;
			}
		}
	}
}
