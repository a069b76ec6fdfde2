/*
 * Public calls play the first fence clip to open the fence and the second clip to close it, on
 * this object's Animation component.
 */
using UnityEngine;

public class FenceAnimation : MonoBehaviour {

    public AnimationClip[] fenceAnimation;
    
    void Start () {
		
	}

    public void OpenAnimation()
    {
        GetComponent<Animation>().clip = fenceAnimation[0];
        GetComponent<Animation>().Play();
    }

    public void CloseAnimation()
    {
        GetComponent<Animation>().clip = fenceAnimation[1];
        GetComponent<Animation>().Play();
    }

}
