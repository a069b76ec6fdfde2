using UnityEngine;

public class DumbTruckScript : MonoBehaviour {

	public GameObject craneMud;

	public GameObject[] soil;

	public static int count;

	void OnTriggerEnter(Collider col){
		if (col.tag == "craneFront") {

			// Only a loaded crane tips soil into the truck; the last piece completes the level after 2 s.
			if(craneMud.activeSelf && count < soil.Length){

				craneMud.SetActive(false);

				soil[count].SetActive(true);

				count++;

				if(count == soil.Length){

					Invoke("LevelComp",2.0f);

				}

			}

		}

	}

	void LevelComp(){

		GameManagerScript.Instance.LevelCompleteFunc ();
	}

}
