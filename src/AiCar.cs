/*
 * Drives an AI traffic car forward at a random speed, casting rays each frame to brake for things
 * ahead and to shift sideways away from them. Start picks a body texture, reads the saved mode and
 * sizes the sensors from the renderer bounds. Update sets the velocity unless the camera's pause
 * flag is on, then runs SensorSetting. SensorSetting builds a signed steering sum from front,
 * corner, side and rear rays and passes it to SetMove. The rear rays run only while
 * Carmove.BackMove is set, and they raise flags that Indicator blinks. Touching an Obstacles
 * object removes the car after a short delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AiCar : MonoBehaviour
{

  /// <summary>
  /// SensorStartPoint is half the renderer's z size, so front rays start at the nose;
  /// FrontSideDistance is half its x size, which offsets the corner rays.
  /// </summary>
  private float SensorLenth = 5f, SensorStartPoint, FrontSideDistance;
  private float frontSensorsAngle = 30, SidewaySensorlength=5, BackSensorLength =20;
  /// <summary>
  /// tempSpeed keeps the starting speed as the ceiling Speed recovers to; side hit distances
  /// persist across frames, and 0 means no side hit yet.
  /// </summary>
  private float Speed, tempSpeed, LeftSidelength, RightSidelenght;
  private float YboundSize;
  public GameObject _goLefindicator, _goRightindicator;

  private float avoidSenstivity;
  private bool mbLeft, mbRight;

  int ModeSlect;
  float Sideanglelenth;

  public GameObject _goBody;
  public Texture[] _texArray;

  /// <summary>
  /// Counts rays that hit this frame; SetMove runs only when it is nonzero.
  /// </summary>
  int flag;

  // Use this for initialization
  void Start()
  {
    _goBody.GetComponent<Renderer>().materials[0].mainTexture = _texArray[Random.Range(0, _texArray.Length)];

    ModeSlect = PlayerPrefs.GetInt("Mode");
    // In mode 2, cars on the negative-x half turn 180 degrees to face the other way.
    if (ModeSlect == 2) {
      Sideanglelenth = 1;
      if (this.transform.position.x < 0) {
        this.transform.eulerAngles = new Vector3(0, 180, 0);
      }
    } else {
      Sideanglelenth = 2;
    }


    mbLeft = false;
    mbRight = false;
    SensorStartPoint = GetComponent<Renderer>().bounds.size.z / 2;
    FrontSideDistance = GetComponent<Renderer>().bounds.size.x / 2;
    // With int arguments Random.Range returns a whole number from 10 to 19.
    Speed = Random.Range(10, 20);
    tempSpeed = Speed;
  }

  // Update is called once per frame
  void Update()
  {
    if (!Camera.main.GetComponent<CamarFollowing>().mbPause) {
      GetComponent<Rigidbody>().velocity = transform.forward * Speed;
      SensorSetting();
    } else
      GetComponent<Rigidbody>().velocity = Vector3.zero;

    if (Carmove.BackMove) {
      // Started on every frame while BackMove holds, so blink coroutines can overlap.
      StartCoroutine(Indicator());
    }
  }

  void SensorSetting()
  {
    flag = 0;
    Vector3 point = transform.position;
    RaycastHit hit;
    Vector3 left = Quaternion.AngleAxis(-frontSensorsAngle, transform.up) * transform.forward;
    Vector3 right = Quaternion.AngleAxis(frontSensorsAngle, transform.up) * transform.forward;
    avoidSenstivity = 0;
    point = point + transform.forward * SensorStartPoint;

    if (Physics.Raycast(transform.position, transform.forward, out hit, SensorLenth)) {
      Debug.DrawLine(point, hit.point, Color.red);
      if (hit.transform.tag != null) {
        _goRightindicator.transform.GetComponent<Renderer>().material.color = Color.red;
        _goLefindicator.transform.GetComponent<Renderer>().material.color = Color.red;

        if (Speed > 5) {
          // Speed / (Speed / 2) is 2 for any nonzero Speed, so each hitting ray subtracts 1 per
          // frame until Speed is 5 or less, e.g. 5.5 drops to 4.5.
          Speed -= ((Speed / (Speed / 2)) * 0.5f);
        }

      }
    } else if (Speed < tempSpeed) {
      // Recovery is 0.5 units per second, while braking is a fixed step per frame.
      Speed += 0.5f * Time.deltaTime;
      _goRightindicator.transform.GetComponent<Renderer>().material.color = Color.black;
      _goLefindicator.transform.GetComponent<Renderer>().material.color = Color.black;
    }

    point = point + transform.right * FrontSideDistance;
    if (Physics.Raycast(point, transform.forward, out hit, SensorLenth)) {
      if (hit.transform.tag != null) {
        flag++;
        // Right-corner hits push the sum negative and left-corner hits positive.
        avoidSenstivity = avoidSenstivity - 0.1f;
        Debug.DrawLine(point, hit.point, Color.white);
        if (Speed > 5) {
          Speed -= ((Speed / (Speed / 2)) * 0.5f);
        }
      } else if (Speed < tempSpeed) {
        Speed += 0.5f * Time.deltaTime;
      }
    } else if (Physics.Raycast(point, right, out hit, (SensorLenth / 5) * 2)) {
      if (hit.transform.tag != null) {
        avoidSenstivity = avoidSenstivity - 0.1f;
        flag++;
        Debug.DrawLine(point, hit.point, Color.white);
      }
    }

    point = transform.position;
    point = point + transform.forward * SensorStartPoint;
    point = point - transform.right * FrontSideDistance;
    if (Physics.Raycast(point, transform.forward, out hit, SensorLenth)) {
      if (hit.transform.tag != null) {
        flag++;
        avoidSenstivity = avoidSenstivity + 0.1f;
        Debug.DrawLine(point, hit.point, Color.white);
        if (Speed > 5) {
          Speed -= ((Speed / (Speed / 2)) * 0.5f);
        }
      } else if (Speed < tempSpeed) {
        Speed += 0.5f * Time.deltaTime;
      }
    } else if (Physics.Raycast(point, left, out hit, (SensorLenth / 5) * 1)) {
      if (hit.transform.tag != null) {
        flag++;
        avoidSenstivity = avoidSenstivity + 0.1f;
        Debug.DrawLine(point, hit.point, Color.white);
      }
    }

    if (Physics.Raycast(transform.position, transform.right, out hit, SidewaySensorlength)) {
      if (hit.transform.tag != null) {
        RightSidelenght = hit.distance;
        flag++;
        Debug.DrawLine(transform.position, hit.point, Color.white);
      }
    }
    if (Physics.Raycast(transform.position, -transform.right, out hit, SidewaySensorlength)) {
      if (hit.transform.tag != null) {
        LeftSidelength = hit.distance;
        flag++;
        Debug.DrawLine(transform.position, hit.point, Color.white);
      }
    }

    // With no corner steering, a 10-unit ray from the left corner picks a side from the sign of
    // the hit normal's x; it adds no flag count, so it only applies if another ray hit.
    if (avoidSenstivity == 0 && Physics.Raycast(point, transform.forward, out hit, 10)) {
      if (hit.transform.tag != null) {
        Debug.DrawLine(point, hit.point, Color.white);
        if (hit.normal.x < 0)
          avoidSenstivity = -0.1f;
        else
          avoidSenstivity = 0.1f;
      }
    }

    if (Carmove.BackMove) {
      point = transform.position;
      point = point - transform.forward * SensorStartPoint;
      // Rear rays start behind the tail, 1.3 half-widths left; the second one below moves 2.6
      // half-widths right to the mirrored spot.
      point = point - transform.right * FrontSideDistance * 1.3f;
      if (Physics.Raycast(point, -transform.forward, out hit, BackSensorLength)) {
        Debug.Log("hit" + hit.transform.tag);
        if (hit.transform.tag == "Player") {
          flag++;
          // A Player behind-left sets mbLeft and adds 0.1 only if the right side is beyond 1.5 or
          // has never been hit.
          if (RightSidelenght > 1.5f || RightSidelenght == 0) {
            mbLeft = true;
            Debug.Log("rightmove");
            avoidSenstivity = avoidSenstivity + 0.1f;
            Debug.DrawLine(point, hit.point, Color.red);
          }
        }
      } else {
        mbLeft = false;
      }

      point = point + transform.right * FrontSideDistance * 2.6f;
      if (Physics.Raycast(point, -transform.forward, out hit, BackSensorLength)) {
        Debug.Log("hit" + hit.transform.tag);
        if (hit.transform.tag == "Player") {
          flag++;
          if (LeftSidelength > 1.5f || LeftSidelength == 0) {
            mbRight = true;
            Debug.Log("leftmove");
            avoidSenstivity = avoidSenstivity - 0.1f;
            Debug.DrawLine(point, hit.point, Color.red);
          }
        }
      } else {
        mbRight = false;
      }
    }

    if (flag != 0) {
      SetMove(avoidSenstivity);
    }
  }

  void SetMove(float val)
  {
    // A sum of 0.2 gives a 0.018-unit shift along local x this frame; positive moves right.
    float delVal = val * 0.09f;
    transform.Translate(delVal, 0, 0);
  }

  IEnumerator Indicator()
  {
    // Each set flag waits 0.3 seconds, then shows its indicator red for 0.3 seconds; left runs
    // before right.
    if (mbLeft) {
      yield return new WaitForSeconds(0.3f);
      _goLefindicator.transform.GetComponent<Renderer>().material.color = Color.red;
      Debug.Log("indicating left");
      yield return new WaitForSeconds(0.3f);
      _goLefindicator.transform.GetComponent<Renderer>().material.color = Color.black;

    }
    if (mbRight) {
      yield return new WaitForSeconds(0.3f);
      _goRightindicator.transform.GetComponent<Renderer>().material.color = Color.red;
      Debug.Log("indicating left");
      yield return new WaitForSeconds(0.3f);
      _goRightindicator.transform.GetComponent<Renderer>().material.color = Color.black;

    }
  }

  void OnCollisionEnter(Collision col)
  {
    if (col.gameObject.tag == "Obstacles") {
      StartCoroutine(CheckCollisionAndDestroy(col.gameObject));
    }
  }


  IEnumerator CheckCollisionAndDestroy(GameObject obj)
  {
    // The random delay staggers removals; if the obstacle has been destroyed meanwhile, the car
    // stays, and otherwise it leaves its parent's ObstacleManager list before it is destroyed.
    yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));

    if (obj != null) {
      gameObject.transform.parent.GetComponent<ObstacleManager>().Vehiclelist.Remove(gameObject);
      Destroy(gameObject);
    }
  }


}
