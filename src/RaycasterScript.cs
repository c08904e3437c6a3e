/*
 * Each frame while no winner is set and a HUD-tagged object exists, casts a ray forward from this
 * transform against layers minLayerMask and maxLayerMask. When something is closer than 1 unit, it
 * cross-fades the root's legacy Animation to idle_1 almost instantly.
 */
using UnityEngine;

public class RaycasterScript : MonoBehaviour {
	private RaycastHit hit;
	public  int minLayerMask=11;
	public  int maxLayerMask=12;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// A mask of layers minLayerMask and maxLayerMask.
		int layerMask = (1 << minLayerMask) | (1 << maxLayerMask);
		if(GameConstants.winStatus ==GameConstants.WinStatus.NONE && GameObject.FindGameObjectWithTag("HUD")!=null){
			if (Physics.Raycast (transform.position,transform.TransformDirection (Vector3.forward), out hit, Mathf.Infinity, layerMask)) {
				Debug.DrawRay(transform.position ,  transform.TransformDirection(Vector3.forward)*hit.distance,Color.yellow);
				Debug.Log ("Did Hit: "+hit.distance);
				if(hit.distance<1f){
					Debug.Log ("-----------------------Animation is idle_1");
					transform.root.gameObject.GetComponent<Animation>().CrossFade ("idle_1",0.0001f);
				}
			} else
			{
				// On a miss, a white 1000-unit ray is drawn for the editor's Scene view only.
				Debug.DrawRay (transform.position, transform.TransformDirection (Vector3.forward) * 1000f,Color.white);
			}
		}else{
			Debug.Log ("Condition false for raycasting ");
		}
	}
}
