using UnityEngine;

/// <summary>
/// AI traffic car that drives forward with a rising speed and steers sideways from raycast sensors.
/// The x position is clamped to the road in place of colliders.
/// </summary>
public class RevalCar2 : MonoBehaviour
{
    //
    ///
    //This class is for AI vehical contoling
    ///for detecting the obsticals  and controlling the 
    ///vehical based on the sensors
    //this class mostley detect the player and other vehicles 

    private float SensorLenth = 5.0f;
    private float frontSensorsAngle = 30.0f;
    private float SidewaySensorlength = 0.5f;
    private float BackSensorLength = 20.0f;

    float SensorStartPoint = 0.0f;
    float FrontSideDistance;
    float Speed;
    float tempSpeed;

    float LeftSidelength;
    float RightSidelenght;
    float YboundSize;
    float avoidSenstivity;
    bool mbLeft;
    bool mbRight;
    int ModeSlect;

    float Sideanglelenth;

    int flag = 0;

    // Use this for initialization
    void Start()
    {
        Vector3 pos = this.transform.position;                                      //this randomly creates vehicle from left or right side
        // Random.Range(float, float) accepts reversed bounds, so x lands between 1.7 and 3.5, and
        // half the time it is mirrored to the left side.
        pos.x = Random.Range(3.5f, 1.7f);
        if (Random.Range(0, 2) == 1)
        {
            pos.x *= -1.0f;
        }

        this.transform.position = pos;                                              // this makes the forword moment by increasing its speed
        ModeSlect = PlayerPrefs.GetInt("Mode");                                                         // this controlles the vehical based on the mode selected by the player
        // In mode 2, cars on the right half are turned 180 degrees to drive toward the player.
        if (ModeSlect == 2)
        {
            Sideanglelenth = 1.0f;                                                                      //needed to increase the angle to find objects in the side of the player
            if (this.transform.position.x > 0)
            {
                this.transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);                           // This is to change the orienatation of the vehicles which are coming from rear
            }

        }
        else
        {
            Sideanglelenth = 2.0f;
        }

        mbLeft = false;
        mbRight = false;
        // Half the length and half the width, used to start the front sensors at the bumper and at
        // its corners.
        SensorStartPoint = this.transform.GetComponent<Renderer>().bounds.size.z / 2;
        FrontSideDistance = this.transform.GetComponent<Renderer>().bounds.size.x / 2;
        Speed = 20.0f;
        tempSpeed = Speed;
    }
    void Update()
    {
        if (Speed < 40.0f)
        {
            // Speed rises by 1 unit per second up to 40, whether paused or not.
            Speed += (0.5f * Time.deltaTime * 2);                                  // to get realtime progress in the in the world
        }
        Vector3 pos = this.transform.position;
        if (!Camera.main.GetComponent<CamarFollowing>().mbPause)                      //this is to freez the whole world when the game is paused
        {
            this.transform.GetComponent<Rigidbody>().velocity = this.transform.forward * Speed;
            SensorSetting();
        }
        else
        {
            this.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        // The clamp runs every frame, even when paused, keeping x within -3.5 to 3.5.
        if (this.transform.position.x > 3.5f)                                       // this is to limit the movment within the road this is due to instead of adding collider we have added some rays
        {
            pos.x = 3.5f;
            this.transform.position = pos;
        }
        if (this.transform.position.x < -3.5f)
        {
            pos.x = -3.5f;
            this.transform.position = pos;
        }
    }

    private void SensorSetting()    //this is to setting all its sesnsors
    {
        // flag counts sensor hits this frame; steering only runs when it is non-zero.
        flag = 0;
        Vector3 pos = this.transform.position;
        RaycastHit hit;

        Vector3 SensorsleftSideFront = Quaternion.AngleAxis(-frontSensorsAngle, this.transform.up) * this.transform.forward;  // for setting its rays 
        Vector3 sensorsRightSideFront = Quaternion.AngleAxis(frontSensorsAngle, this.transform.up) * this.transform.forward;

        avoidSenstivity = 0.0f;
        pos += this.transform.forward * SensorStartPoint;
        // front sensors
        if (Physics.Raycast(this.transform.position, this.transform.forward, out hit, SensorLenth))      //ray on front
        {

            Debug.DrawLine(pos, hit.point, Color.red);
            if (hit.transform.tag != null && Speed > 5.0f)                                  // ray colloding to some object
            {
                // Speed / (Speed / 2) is always 2, so this subtracts a fixed 1 per frame while
                // something is ahead and speed is above 5.
                Speed -= (Speed / (Speed / 2.0f)) * 0.5f;
            }
        }
        else
        {
            // With the front clear, speed climbs back by 1 per frame toward tempSpeed, the start
            // speed of 20.
            if (Speed < tempSpeed)
            {
                Speed++;
            }
        }

        pos += this.transform.right * FrontSideDistance;
        if (Physics.Raycast(pos, this.transform.forward, out hit, SensorLenth))     // ray on front-Right
        {
            if (hit.transform.tag != null)
            {
                flag++;
                // A hit on the right pushes the car left, with a negative value; a hit on the left
                // pushes it right, with a positive value. Equal hits on both sides cancel out.
                avoidSenstivity -= 0.5f;
                Debug.DrawLine(pos, hit.point, Color.white);
            }
        }
        else
        {
            if (Physics.Raycast(pos, sensorsRightSideFront, out hit, 1.0f))
            {
                if (hit.transform.tag != null)
                {
                    avoidSenstivity -= 0.5f;
                    flag++;
                    Debug.DrawLine(pos, hit.point, Color.white);
                }
            }
        }
        // Reset the origin so the left sensor mirrors the right one from the bumper centre.
        pos = this.transform.position;
        pos += this.transform.forward * SensorStartPoint;
        pos -= this.transform.right * FrontSideDistance;
        if (Physics.Raycast(pos, this.transform.forward, out hit, SensorLenth))   // ray on front-Left
        {
            if (hit.transform.tag != null)
            {
                flag++;
                avoidSenstivity += 0.5f;
                Debug.DrawLine(pos, hit.point, Color.white);
            }
        }
        else
        {
            if (Physics.Raycast(pos, SensorsleftSideFront, out hit, 2.0f))
            {
                if (hit.transform.tag != null)
                {
                    flag++;
                    avoidSenstivity += 0.5f;
                    Debug.DrawLine(pos, hit.point, Color.white);
                }
            }
        }

        if (Physics.Raycast(this.transform.position, this.transform.right, out hit, SidewaySensorlength))   // ray on Left_side and ray on Right_side
        {

            if (hit.transform.tag != null)
            {
                RightSidelenght = hit.distance;
                flag++;
                avoidSenstivity -= 0.5f;
                Debug.DrawLine(this.transform.position, hit.point, Color.white);
            }
        }
        if (Physics.Raycast(this.transform.position, -this.transform.right, out hit, SidewaySensorlength))
        {
            if (hit.transform.tag != null)
            {
                LeftSidelength = hit.distance;
                flag++;
                avoidSenstivity += 0.5f;
                Debug.DrawLine(this.transform.position, hit.point, Color.white);
            }
        }
        // With no net push, for example when both sides hit equally, a longer 10-unit ray from the
        // front-left corner picks a direction so the car does not stay stuck.
        if (avoidSenstivity == 0)
        {
            if (Physics.Raycast(pos, this.transform.forward, out hit, 10.0f))   // ray on fornt and ray on the boundry this is only used when the vehicle is stuck with other object
            {
                if (hit.transform.tag != null)
                {
                    Debug.DrawLine(pos, hit.point, Color.white);
                    if (hit.normal.x > 3.5f)
                    {
                        avoidSenstivity = -1.0f;
                    }
                    else
                    {
                        avoidSenstivity = 1.0f;
                    }
                }
            }
        }
        if (flag != 0)
        {
            SetMove(avoidSenstivity);
        }
    }

    void SetMove(float val)     //this moves the vehical towards right or left
    {
        // Each frame moves the car 0.09 per unit of sensitivity along its local x, e.g. -1.0 moves
        // it 0.09 to its left.
        float moment = val * 0.09f;
        this.transform.Translate(moment, 0.0f, 0.0f);                   // changes the position of the object
    }
}
