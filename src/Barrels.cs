using UnityEngine;

public class Barrels : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    private void OnCollisionEnter(Collision col)
    {
        // Any hit from layer 10 ends the game one second later; hits before then add no second call.
        if(col.gameObject.layer == 10 && !IsInvoking("GameOverDelay"))
        {
            Invoke("GameOverDelay", 1);
        }
    }

    void GameOverDelay()
    {
        GameManagerScript.Instance.GameOverFunc();
    }
}
