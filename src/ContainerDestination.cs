/*
 * Each drop zone accepts one container brought by the "jeck" trigger. It hides the carried
 * container, shows the next slot of containers by the shared static count, and disables itself.
 * The fourth delivery completes the level, and LevelManager resets the count to 0.
 */
using UnityEngine;

public class ContainerDestination : MonoBehaviour {

    public GameObject jeckContainer, forkLift;
    public GameObject[] containers;
    public static int count;
    

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "jeck")
        {
            if ((jeckContainer.activeSelf) && (count < 4))
            {
                jeckContainer.SetActive(false);
                containers[count].SetActive(true);
                gameObject.SetActive(false);
                count++;
                if (count == 4)
                {
                    Invoke("LevelComp", 2f);
                }
            }
            else
            {

            }
        }
        else
        {

        }

    }

    void LevelComp()
    {
        GameManagerScript.Instance.LevelCompleteFunc();
    }
}
