using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	int iAlpha;
	int iValSet =2;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha climbs 2 per frame until it reaches 255, then falls 1 per frame; the play scene
		// loads once it drops to 100 on the way down.
		iAlpha += iValSet;

		if(iAlpha >= 255){
			iValSet = -1;
		}
		if(iAlpha <= 100 && iValSet < 0){
			Application.LoadLevel("GamePlay");
		}
		// The integer alpha is divided by 255f so the colour channel stays in the 0 to 1 range.
		gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, iAlpha/255f);
	}
}
