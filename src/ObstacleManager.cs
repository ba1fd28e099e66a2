/*
 * Spawns traffic ahead of the player's car and removes each vehicle once the car has passed it,
 * doing nothing while the follow camera is paused. Each time the car gains more than 30 units of z
 * since the last spawn, GenaratingObstacle places one random prefab 100 units ahead in one of four
 * lanes, parents it here and adds it to Vehiclelist. That same list drives the cleanup pass and
 * the cap on how many vehicles may exist.
 */
using UnityEngine;
using System.Collections.Generic;

//This class is responsible for genarating and controlling 
//the moment of deferent vehicles across the track
public class ObstacleManager : MonoBehaviour
{

    public GameObject _goCar;

    public GameObject _goObstacle;

    public GameObject[] Obstacles;

    public float fPreDist;

    public int Objspeed;

    float miTimer = 0.0f;

    float Sppos;

    int swap;

    bool Genarate;

    int miMode;

    /// <summary>
    /// Spawn cap: Start sets it to 8, and every spawn call raises it by half the car's Distance.
    /// </summary>
    int miObstacleMaxCount;

    public List<GameObject> Vehiclelist = new List<GameObject>();                           // Spawn vehicles

    void Start()
    {
        miObstacleMaxCount = 8;
        miMode = PlayerPrefs.GetInt("Mode");
        fPreDist = 0.0f;
        Genarate = true;
    }

    void Update()
    {

        if (!Camera.main.GetComponent<CamarFollowing>().mbPause)
        {
            Vector3 myPos = _goCar.transform.position;

            miTimer += Time.deltaTime;

            float Currentpos = myPos.z;
            // Example: with fPreDist 60 and the car at z 95, the gap is 35. A vehicle spawns near
            // z 195, and fPreDist becomes 95.
            float Diffpos = Currentpos - fPreDist;
            if (Diffpos > 30.0f)
            {
                GenaratingObstacle();               //Genrate the vehical Infront of the vehicle
                fPreDist = Currentpos;
            }

            for (int i = 0; i < Vehiclelist.Count; i++)
            {
                GameObject TempVeh = Vehiclelist[i];
                if (TempVeh != null) //Checking whether the vehicle is null or not
                {
                    if (TempVeh.transform.position.z < (_goCar.transform.position.z - 10))
                    {
                        // Removing an entry shifts the later ones down, so i-- makes the loop
                        // check the vehicle that moved into slot i. Entries that compare equal to
                        // null are skipped and stay in the list.
                        Vehiclelist.Remove(TempVeh);
                        Destroy(TempVeh); //Destroys the vehicle who is passed by the player
                        i--;
                    }
                }
            }

        }
    }

    //Method for genrate the vehicles;
    void GenaratingObstacle()
    {
        // The integer range gives 1 to 4, and each value picks a fixed lane x.
        swap = Random.Range(1, 5);                          // To maintain the position of the vehicles which are genrating
        if (swap == 1)
        {
            Sppos = -4.0f;
        }
        if (swap == 2)
        {
            Sppos = 4.0f;
        }
        if (swap == 3)
        {
            Sppos = -0.9f;
        }
        if (swap == 4)
        {

            Sppos = +1.5f;
        }

        GameObject vehicle = null;
        Objspeed = Random.Range(10, 15);                    //This determines the speed of subsequent spawns of the vehicles
        Vector3 moment = _goCar.transform.position;
        moment.z = moment.z + 100;
        moment.x = Sppos;
        if (Genarate)
        {
            vehicle = Instantiate(Obstacles[Random.Range(0, Obstacles.Length)], moment, Quaternion.identity) as GameObject;
            // Lifts the vehicle by half its rendered height above y = -2.0. The bounds are read
            // only after the vehicle has been instantiated.
            moment.y = -2.0f + vehicle.transform.GetComponent<Renderer>().bounds.size.y / 2;
            vehicle.transform.position = moment;
            vehicle.transform.parent = this.gameObject.transform; // child of Spawnmanager
            Vehiclelist.Add(vehicle);
        }

        float dis = _goCar.GetComponent<Carmove>().Distance;
        // The cap grows on every call. For example, with Distance 7.9, (int)dis / 2 is 3, so a cap
        // of 8 becomes 11.
        miObstacleMaxCount = miObstacleMaxCount + ((int)dis / 2);

        // When the list is not empty, this sets Genarate for the next call: false if the count
        // exceeds the cap, true otherwise. With an empty list, Genarate keeps its previous value.
        for (int i = 0; i < Vehiclelist.Count; i++)
        {
            if (Vehiclelist.Count > miObstacleMaxCount)
            {
                Genarate = false;
            }
            else
            {
                Genarate = true;
            }
        }
    }

    /// <summary>
    /// For each listed vehicle within 50 units of the car, shifts it 0.05 toward negative x per
    /// call. This happens only while the shifted x stays above -3.5 and the vehicle's x is no more
    /// than 1 unit past the car's.
    /// </summary>
    void ObstacleSideControl()
    {
        for (int i = 0; i < Vehiclelist.Count; i++)
        {
            GameObject Vehicle = Vehiclelist[i];
            Vector3 Possit = Vehicle.transform.position;
            Possit.x -= 0.05f;
            float Distance = Vector3.Distance(_goCar.transform.position, Vehicle.transform.position);
            if (Distance < 50 && Possit.x > -3.5f)
            {
                if (Vehicle.transform.position.x <= (_goCar.transform.position.x + 1.0f))
                {
                    Vehicle.transform.position = Possit;

                }
            }
        }
    }
}
