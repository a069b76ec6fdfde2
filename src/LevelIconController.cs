/*
 * Level buttons are unlocked against the saved highest level, which is read once in Start. Each
 * frame the button is enabled and its first child hidden when level is at or below that value;
 * otherwise the button is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIconController : MonoBehaviour {

    public int level;
    int unlockedLevel;
    // Use this for initialization
    void Start()
    {
        unlockedLevel = PlayerPrefs.GetInt("jeepLevelCompleted", 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (level <= unlockedLevel)
        {
            GetComponent<Button>().enabled = true;
            if (transform.childCount > 0)
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }

        }
        else
        {
            GetComponent<Button>().enabled = false;
        }

    }
}
