/*
 * On start, caches the "Player" layer index and the AiAnimation component found on this object's
 * root.
 */
using UnityEngine;

public class EnemyAnimationControllerScript : MonoBehaviour {
    private RaycastHit hit;
    private int playerLayer;
    public static float gloveDistance;
    public  int minLayerMask=11;
    public  int maxLayerMask=12;
    private int frameCount=0;
    private AiAnimation aiAnimation;

    private float tt;

    // Use this for initialization
    void Start () {
        playerLayer = LayerMask.NameToLayer("Player");
        aiAnimation = transform.root.gameObject.GetComponent<AiAnimation>();

    }
}
