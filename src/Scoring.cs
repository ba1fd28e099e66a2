using UnityEngine;
using UnityEngine.UI;

//
//This class is for score calculation based on the player movment
///
//Attach this class to Main camara

public class Scoring : MonoBehaviour
{

    public int Score;
    int i;

    /// <summary>
    /// One point is added for every 31 calls, since i must exceed 30 before it resets.
    /// </summary>
    public void ScoreAddition()
    {
        Debug.Log(Score);
        i++;
        if (i > 30)
        {
            i = 0;
            Score++;

        }
    }
}
