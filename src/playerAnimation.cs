using UnityEngine;

public class playerAnimation : MonoBehaviour {
	// Whether the guard is up, and the punches it has taken since it went up.
	public static bool isCovered;
	public static int totalPunchDefended;

	public void playIdleAnimation () {
		GetComponent<Animator> ().Play ("idle");
		GetComponent<Animator> ().SetBool ("attack", false);
	}
}
