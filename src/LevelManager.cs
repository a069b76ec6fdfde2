/*
 * Sets up the play scene for the saved level in Awake. It resets that level's progress counter,
 * enables the matching vehicle and level object, points the car camera at the vehicle, moves the
 * car controller to the spawn pose and sets the Timer. It then applies the saved steering mode and
 * turns on mobile control. Start types the level's goal text and hides the notification image
 * eight seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelManager : MonoBehaviour
{

    /// <summary>
    /// Levels, Pos and timer are indexed by level minus one. A timer entry holds minutes in x and
    /// seconds in y: timer[2] = (3, 30) would give level 3 three minutes and thirty seconds.
    /// </summary>
    public GameObject[] Levels;
    public Transform[] Pos;
    /// <summary>
    /// Vehicles[0] serves levels 1, 2 and 4, and Vehicles[1] serves levels 3 and 5.
    /// </summary>
    public GameObject[] Vehicles;
    public GameObject Cameramain;
    public Vector2[] timer; 
    public GameObject notifyImage;
    TypeWriterEffect tEffect;
    public GameObject nText;

   
    void Awake()
    {
        tEffect = FindObjectOfType<TypeWriterEffect>();
        // The camera object is taken from the first Camera found, and its RCCCarCamera gets the
        // level's vehicle as playerCar.
        Cameramain = FindObjectOfType<Camera>().gameObject;

        // A saved level outside 1 to 5, or no saved level (read as 0), enables no level and leaves
        // the Timer at its scene values.
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            // Each level clears its own counter, whether BrickCount, RockCount or a static count,
            // because saved values and static fields both survive a scene reload.
            PlayerPrefs.SetInt("BrickCount", 0);
            Vehicles[0].SetActive(true);
            Cameramain.GetComponent<RCCCarCamera>().playerCar = Vehicles[0].transform;
            Levels[0].SetActive(true);
            RCCCarControllerV2.Instance.transform.position = Pos[0].transform.position;
            RCCCarControllerV2.Instance.transform.rotation = Pos[0].transform.rotation;
            FindObjectOfType<Timer>().minutes = timer[0].x;
            FindObjectOfType<Timer>().seconds = timer[0].y;
        }
        else if (PlayerPrefs.GetInt("Level") == 2)
        {
            PlayerPrefs.SetInt("RockCount", 0);
            Vehicles[0].SetActive(true);
            Cameramain.GetComponent<RCCCarCamera>().playerCar = Vehicles[0].transform;
            Levels[1].SetActive(true);
            RCCCarControllerV2.Instance.transform.position = Pos[1].transform.position;
            RCCCarControllerV2.Instance.transform.rotation = Pos[1].transform.rotation;
            FindObjectOfType<Timer>().minutes = timer[1].x;
            FindObjectOfType<Timer>().seconds = timer[1].y;
        }
        else if (PlayerPrefs.GetInt("Level") == 3)
        {
            PipeDestinationScript.count = 0;
            Vehicles[1].SetActive(true);
            Cameramain.GetComponent<RCCCarCamera>().playerCar = Vehicles[1].transform;
            Levels[2].SetActive(true);
            RCCCarControllerV2.Instance.transform.position = Pos[2].transform.position;
            RCCCarControllerV2.Instance.transform.rotation = Pos[2].transform.rotation;
            FindObjectOfType<Timer>().minutes = timer[2].x;
            FindObjectOfType<Timer>().seconds = timer[2].y;
        }
        else if (PlayerPrefs.GetInt("Level") == 4)
        {
            DumbTruckScript.count = 0;
            Vehicles[0].SetActive(true);
            Cameramain.GetComponent<RCCCarCamera>().playerCar = Vehicles[0].transform;
            Levels[3].SetActive(true);
            RCCCarControllerV2.Instance.transform.position = Pos[3].transform.position;
            RCCCarControllerV2.Instance.transform.rotation = Pos[3].transform.rotation;
            FindObjectOfType<Timer>().minutes = timer[3].x;
            FindObjectOfType<Timer>().seconds = timer[3].y;
        }
        else if (PlayerPrefs.GetInt("Level") == 5)
        {
            ContainerDestination.count = 0;
            Vehicles[1].SetActive(true);
            Cameramain.GetComponent<RCCCarCamera>().playerCar = Vehicles[1].transform;
            Levels[4].SetActive(true);
            RCCCarControllerV2.Instance.transform.position = Pos[4].transform.position;
            RCCCarControllerV2.Instance.transform.rotation = Pos[4].transform.rotation;
            FindObjectOfType<Timer>().minutes = timer[4].x;
            FindObjectOfType<Timer>().seconds = timer[4].y;
        }

        // Arrows turns off both wheel and tilt steering. Any other unknown saved value leaves the
        // controller's steering flags as they were.
        if (PlayerPrefs.GetString("Controls") == "Arrows")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = false;
            RCCCarControllerV2.Instance.useAccelerometerForSteer = false;
        }
        else if (PlayerPrefs.GetString("Controls") == "Steering")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = true;
            RCCCarControllerV2.Instance.useAccelerometerForSteer = false;
        }
        else if (PlayerPrefs.GetString("Controls") == "Tilt")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = false;
            RCCCarControllerV2.Instance.useAccelerometerForSteer = true;
        }

        RCCCarControllerV2.Instance.mobileController = true;


    }
    // Use this for initialization
    void Start()
    {

        // This follows the same level chain as Awake. A level outside 1 to 5 shows no text and
        // never schedules offText, so notifyImage stays visible.
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            tEffect.ShowText("Pull down the walls and clear the site ", nText.GetComponent<Text>());
            Invoke("offText", 8f);
        }
        else if (PlayerPrefs.GetInt("Level") == 2)
        {
            tEffect.ShowText("Crush the rocks and clear the site", nText.GetComponent<Text>());
            Invoke("offText", 8f);
        }
        else if (PlayerPrefs.GetInt("Level") == 3)
        {
            tEffect.ShowText("Move construction pipes to the factory site ", nText.GetComponent<Text>());
            Invoke("offText", 8f);
        }
        else if (PlayerPrefs.GetInt("Level") == 4)
        {
            tEffect.ShowText("Load truck with the soil, and clear the ground", nText.GetComponent<Text>());
            Invoke("offText", 8f);
        }
        else if (PlayerPrefs.GetInt("Level") == 5)
        {
            tEffect.ShowText("Move containers to the construction site",nText.GetComponent<Text>());
            Invoke("offText", 8f);
        }
    }
    public void offText()
    {
        notifyImage.SetActive(false);
    }


}
