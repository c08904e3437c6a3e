using UnityEngine;

// The enemy's animation script on the enemy root, where EnemyAnimationControllerScript finds it.
public class AiAnimation : MonoBehaviour {
}
