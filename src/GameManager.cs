/*
 * Caps the frame rate at 30 and creates the sound handler once; LoadGame and UnloadGame create and
 * remove the gameplay handler that builds each run.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
 {
	public GameObject _goGameplayHandler;
	public GameObject _goSoundHandler;
	private GameObject mgoGamplayHandler;
	private GameObject mgoSoundHandler;

	void Start ()
	{
		Application.targetFrameRate = 30;
		mgoSoundHandler = Instantiate (_goSoundHandler);
	}

	public void LoadGame ()
	{
		mgoGamplayHandler = Instantiate (_goGameplayHandler);
	}

	public void UnloadGame ()
	{
		if (mgoGamplayHandler != null) {
			Destroy (mgoGamplayHandler);
			mgoGamplayHandler = null;
		}
	}
}
