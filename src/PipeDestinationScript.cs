/*
 * Drop point for the pipe carried on jeckPipe. Each visit by a jeck-tagged collider places the
 * next pipe, and after six the level completes 2 s later.
 */
using UnityEngine;

public class PipeDestinationScript : MonoBehaviour {

	public GameObject jeckPipe;

	public GameObject forkLift;

	public GameObject[] pipes;

	public GameObject[] Arrows;

	/// <summary>
	/// Static, so all instances share it; it also indexes pipes, which needs six entries.
	/// </summary>
	public static int count;

	void OnTriggerEnter(Collider col){
		if (col.tag == "jeck") {

			if(jeckPipe.activeSelf && count < 6){

				jeckPipe.SetActive(false);

				Arrows [0].SetActive (false);
				Arrows [1].SetActive (false);
				Arrows [2].SetActive (false);


				pipes[count].SetActive(true);
				pipes[count].GetComponent<Rigidbody>().isKinematic = false;

				count++;

				if(count == 6){
					
					Invoke("LevelComp",2.0f);

				}

			}

		}

	}

	void LevelComp(){

		GameManagerScript.Instance.LevelCompleteFunc ();
	}

}
