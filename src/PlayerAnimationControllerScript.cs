/*
 * Every 16 frames, sphere-casts forward from the glove on layers 13, 15 and 16, but only while no
 * winner is set and a HUD-tagged object exists. The hit distance goes into the static
 * gloveDistance, and an enemy closer than 0.2 units puts the player into idle.
 */
using UnityEngine;

public class PlayerAnimationControllerScript : MonoBehaviour {
	private RaycastHit hit;
	private int enemyLayer;
	public static float gloveDistance;
	private int frameCount=0;
	private playerAnimation pAnimation;

	// Use this for initialization
	void Start () {
		enemyLayer = LayerMask.NameToLayer ("Enemy");
		pAnimation = transform.root.gameObject.GetComponent<playerAnimation> ();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		frameCount++;
		// frameCount runs from 1 to 16, so the cast happens on every 16th LateUpdate before the
		// counter resets.
		if (frameCount > 15) {	
			frameCount = 0;
			int layerMask = (1 << 13) | (1 << 15) | (1 << 16);

			if(GameConstants.winStatus ==GameConstants.WinStatus.NONE && GameObject.FindGameObjectWithTag("HUD")!=null){
				if (Physics.SphereCast (transform.position,0.75f, transform.TransformDirection (Vector3.forward), out hit, Mathf.Infinity, layerMask)) {
					gloveDistance=hit.distance;

					if (hit.transform.gameObject.layer == enemyLayer) {
						// Only a hit on the Enemy layer closer than 0.2 units triggers idle; other
						// hits just update gloveDistance.
						if(hit.distance<0.2f){
							pAnimation.playIdleAnimation();
						}
					}
					
				}
			}
		}
	}
}
