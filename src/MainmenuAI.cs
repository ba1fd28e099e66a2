using UnityEngine;

public class MainmenuAI : MonoBehaviour 
{

	public GameObject _goBody; // Used to set the random texture to the car

	public Texture[] _texArray;//the array of diffrent textures

	void Start () 
	{
		// Picks a random texture for the first material; an empty array would throw here.
		_goBody.GetComponent<Renderer>().materials[0].mainTexture=_texArray[Random.Range(0,_texArray.Length)];
	}
	
	void Update () 
	{
		// Menu traffic drives toward -z and is removed once it passes z = -10.5.
		if(this.transform.position.z<-10.5f)
			Destroy(this.gameObject);
	}

	void OnDestroy ()
	{
		// The materials read in Start are this car's own copies; they go with it.
		foreach(Material mat in _goBody.GetComponent<Renderer>().materials)
			Destroy(mat);
	}
}
