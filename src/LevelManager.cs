using UnityEngine;

public class LevelManager : MonoBehaviour {
	public static LevelManager instance;
	// Seconds of the round so far.
	public float currentSecond;

	void Start () {
		instance = this;
	}

	void Update () {
		currentSecond += Time.deltaTime;
	}
}
