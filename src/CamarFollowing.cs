/*
 * Keeps the camera behind the car at a fixed height and centred on x, and toggles a pause flag
 * that AiCar reads and that switches the car's accelerator.
 */
using UnityEngine;
using UnityEngine.UI;

public class CamarFollowing : MonoBehaviour
{

  public GameObject _goCar;
  Vector3 StartPos;

  public bool mbPause;

  // Use this for initialization
  void Start()
  {
    Input.multiTouchEnabled = true;
    StartPos = new Vector3(0, 4, -9.5f);
    this.transform.position = StartPos;
  }

  // Update is called once per frame
  void Update()
  {
    if (_goCar != null && !mbPause) {
      Vector3 pos = _goCar.transform.position;
      pos.y = 0.4f;
      pos.z = pos.z - 5.5f;
      pos.x = 0;
      this.transform.position = pos;
    }
  }

  public void OnpauseButtonClick()
  {
    if (mbPause) {
      mbPause = false;
    } else {
      mbPause = true;
    }
    Debug.Log("OnpauseButtonClick" + mbPause + _goCar);
    if (_goCar != null) {
      // The accelerator is enabled exactly when the game is not paused.
      _goCar.GetComponent<Carmove>().SetAcceleratorButton(!mbPause);
    }
  }

}
