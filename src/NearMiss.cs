/*
 * Flies the popup to a random whole x from -6 to 6 at height 10, spinning it randomly, and
 * destroys it after 0.85 s.
 */
using UnityEngine;

public class NearMiss : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.MoveTo(gameObject,iTween.Hash("x",Random.Range(-6,7),"y",10,"z",0,"time",0.8f));
		iTween.RotateTo(gameObject,iTween.Hash("x",0,"y",0,"z",Random.Range(-90,90),"time",0.8f));
		Destroy (gameObject,0.85f);
	}
}
