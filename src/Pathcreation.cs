using UnityEngine;

//This class is for infine loop of the road
//So we need to assine 2 Gamobject of the road
//and we also need to Assign the player gameobject
//for reference and this class must be placed at the end of this eqation look  in for referanceChild
///
// Used to Create two gameobjecs which are careted from prefab
// and used to track for infine track
//

public class Pathcreation : MonoBehaviour
{
    public GameObject _goCar;

    public GameObject _goGround1;               // Assign a Prefab gameobject
    public GameObject _goGround2;               // Assign a Prefab gameobject

    GameObject mgoGround1;                      //For Referance
    GameObject mgoGround2;

    public GameObject Divider1;                 // Assing the gameobject in the scene ( ex:Road(for reference)----Child:PathGemerator---Child:divider)
    public GameObject Divider2;                 // Assing the gameobject in the scene ( ex:Road(for reference)----Child:PathGemerator---Child:divider)

    public GameObject Terrain1;                 // Assing the gameobject in the scene ( ex:Road(for reference)----Child:PathGemerator---Child:Terrain1 )
    public GameObject Terrain2;                 // Assing the gameobject in the scene ( ex:Road(for reference)----Child:PathGemerator---Child:Terrain1 )

    /// <summary>
    /// Tracks which road piece moves next; false means Ground1 is leapfrogged once the car nears
    /// Ground2.
    /// </summary>
    bool mbIsGround1;

    int ModeSelector;

    int Timer;

    bool Change;

    void Start()
    {
        ModeSelector = PlayerPrefs.GetInt("Mode");
        Divider1 = GameObject.Find("PathGenarator(Clone)/Road1(Clone)/Divider");
        Divider2 = GameObject.Find("PathGenarator(Clone)/Road2(Clone)/Divider");

        Terrain1 = GameObject.Find("PathGenarator(Clone)/Road1(Clone)/Terrain1");
        Terrain2 = GameObject.Find("PathGenarator(Clone)/Road2(Clone)/Terrain2");

        // Mode 2 shows the road dividers on both pieces; any other mode hides them. The Find paths
        // depend on LoadRoad clones existing under these names first.
        if (ModeSelector == 2)
        {                                   // based on the mode selecting the divider certain road wis will del;
            Divider1.SetActive(true);
            Divider2.SetActive(true);
        }
        else
        {
            Divider1.SetActive(false);
            Divider2.SetActive(false);
        }
        mbIsGround1 = false;
    }

    /// <summary>
    /// Must run before Update, since respawn reads both road pieces. Two pieces start about 198
    /// units apart and are swapped ahead of the car in turn.
    /// </summary>
    public void LoadRoad()  //Str instantiating the road
    {
        mgoGround1 = Instantiate(_goGround1);
        mgoGround1.transform.position = new Vector3(0, -2.40961f, 95.98772f);          //Refers to orgin of the road z+100
        mgoGround1.transform.parent = this.gameObject.transform;

        mgoGround2 = Instantiate(_goGround2);
        mgoGround2.transform.position = new Vector3(0, -2.40961f, 294.3894f);
        mgoGround2.transform.parent = this.gameObject.transform;
    }

    void Update()
    {
        if (_goCar != null)
        {
            if (!Camera.main.GetComponent<CamarFollowing>().mbPause)
            {
                respawn();
                // Counts frames, not seconds, so terrain toggling speed depends on frame rate: off
                // from frame 1001 to 2000, then reset.
                Timer++;                                                        // Intermidiate for changing the terrain after 1000 counts
                if (Timer > 1000)
                {
                    Change = true;
                }
                if (Timer > 2000)
                {
                    Change = false;
                    Timer = 0;
                }
            }
        }
    }

    void respawn()      // This method for respawing the road geometry
    {
        if (!(mbIsGround1))
        {
            // When the car is within 80 units of Ground2's position, Ground1 is moved to sit one
            // road length past Ground2.
            if (_goCar.transform.position.z > mgoGround2.transform.position.z - 80)
            {
                mbIsGround1 = true;
                mgoGround1.transform.position = new Vector3(mgoGround1.transform.position.x, mgoGround1.transform.position.y, mgoGround2.transform.position.z + mgoGround2.GetComponent<Renderer>().bounds.size.z);
                if (Change)
                {
                    if (Terrain1 != null)
                    {
                        Terrain1.GetComponent<Terrain>().enabled = false;
                    }
                }
                else
                {
                    if (Terrain1 != null)
                    {
                        Terrain1.GetComponent<Terrain>().enabled = true;//terrain dont have tags,for debugging
                    }
                }
            }
        }

        if (mbIsGround1)
        {
            // Second half of the leapfrog: once the car is 80 units short of Ground2's far end,
            // Ground2 is moved one road length past Ground1. Ground2's size is used for both
            // pieces, so the two prefabs are expected to share a length.
            if (_goCar.transform.position.z > (mgoGround2.transform.position.z + mgoGround2.GetComponent<Renderer>().bounds.size.z - 80))
            {
                mbIsGround1 = false;
                mgoGround2.transform.position = new Vector3(mgoGround1.transform.position.x, mgoGround2.transform.position.y, mgoGround1.transform.position.z + mgoGround2.GetComponent<Renderer>().bounds.size.z);
                if (Change)
                {
                    if (Terrain2 != null)
                    {
                        Terrain2.GetComponent<Terrain>().enabled = false;
                    }
                }
                else
                {
                    if (Terrain2 != null)
                    {
                        Terrain2.GetComponent<Terrain>().enabled = true;//terrain dont have tags,for debugging
                    }
                }
            }
        }
    }
}
