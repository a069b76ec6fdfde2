using UnityEngine;

public class Barrels : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    private void OnCollisionEnter(Collision col)
    {
        // Any hit from layer 10 ends the game one second later, and every hit schedules another
        // call.
        if(col.gameObject.layer == 10)
        {
            Invoke("GameOverDelay", 1);
        }
    }

    void GameOverDelay()
    {
        GameManagerScript.Instance.GameOverFunc();
    }
}
