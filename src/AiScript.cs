/*
 * A static enemy state, idle or breathing, that any script can read or set.
 */
using UnityEngine;

public class AiScript : MonoBehaviour {
	public enum enemyState { idle, breathing }
	public static enemyState enemyCurrentState;
}
