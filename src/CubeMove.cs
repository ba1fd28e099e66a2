/*
 * Each frame, sets velocity to one unit per second along the object's facing.
 */
using UnityEngine;

public class CubeMove : MonoBehaviour
{

  private void Start()
  {
  }

  private void Update()
  {
    this.GetComponent<Rigidbody>().velocity = this.transform.forward;
  }
}
