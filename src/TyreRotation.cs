using UnityEngine;

public class TyreRotation : MonoBehaviour {

	public GameObject Tyre;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Copies Tyre's world rotation every frame; position is left alone.
		transform.rotation = Tyre.transform.rotation;
		
	}


}
