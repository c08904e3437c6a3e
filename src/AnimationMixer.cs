/*
 * Sets up layered legacy Animation clips on this object so that an upper-body punch can play over
 * whole-body movement. Start assigns layers, limits "cross" to the shoulder transform's hierarchy
 * and stops every clip. The helper methods reassign layers before cross-fading, since a higher
 * layer overrides lower ones and CrossFade fades out other clips on the same layer.
 */
using UnityEngine;

public class AnimationMixer : MonoBehaviour {
	public Transform shoulder;
	
	// Use this for initialization
	void Start () {
		GetComponent<Animation>().wrapMode = WrapMode.Loop;
		GetComponent<Animation>()["cross"].wrapMode = WrapMode.Loop;

		GetComponent<Animation>() ["standard_walk_inPlace"].layer = 0;
		
		GetComponent<Animation>() ["cross"].layer = 1;
		
		GetComponent<Animation>() ["running_inPlace"].layer = 2;

		//Make the animation only affect the shoulder transform and below
		GetComponent<Animation>() ["cross"].AddMixingTransform (shoulder);
		GetComponent<Animation>() ["box_walk"].AddMixingTransform (gameObject.transform);
		
		//Turn off animations for start
		GetComponent<Animation>().Stop();

		print ("hello world");
	}
	
	public void MergeTwoAnimations (string highPriorityAnimation, string lowPriorityAnimation) {
		
		
		GetComponent<Animation>() [lowPriorityAnimation].layer = 0;
		GetComponent<Animation>() [highPriorityAnimation].layer = 2;
		// With the low clip on layer 0 and the high clip on layer 2, both can play, and the higher
		// layer wins where they share bones.
		GetComponent<Animation>().CrossFade (highPriorityAnimation);
		
	}
	
	private void UndoMixedAnimation (string highPriorityAnimation, string lowPriorityAnimation){
		GetComponent<Animation>() [lowPriorityAnimation].layer = 1;
		GetComponent<Animation>() [highPriorityAnimation].layer = 1;
		// Putting both clips on layer 1 makes the cross-fade to the low clip fade the high one
		// out.
		GetComponent<Animation>().CrossFade (lowPriorityAnimation);
	}

	private void ApplyThirdAnimation (string highPriorityAnimation,string lowPriorityAnimation,string thirdAnimation){
		GetComponent<Animation>() [lowPriorityAnimation].layer = 0;
		GetComponent<Animation>() [highPriorityAnimation].layer = 0;
		GetComponent<Animation>().CrossFade (thirdAnimation);
	}
}
