using UnityEngine;

public class playerCombat : MonoBehaviour {
	public enum playerState { offensive }
	public static playerState playerCurrentState;

	public bool canAct = true;
	// Seconds an attack plays before the fighter is back to idle.
	public float punchTime = 0.5f;

	/// <summary>
	/// Plays the attack; its "attack" flag locks out other attacks until playerAnimation puts the
	/// fighter back to idle.
	/// </summary>
	public void CallAttack (string attack) {
		GetComponent<Animator> ().Play (attack);
		GetComponent<Animator> ().SetBool ("attack", true);
		GetComponent<playerAnimation> ().CancelInvoke ("playIdleAnimation");
		GetComponent<playerAnimation> ().Invoke ("playIdleAnimation", punchTime);
	}

	// block_1 raises the guard, block_3 lowers it.
	public void CallDefense (string defense) {
		GetComponent<Animator> ().Play (defense);
		if (defense == "block_1") {
			playerAnimation.isCovered = true;
			playerAnimation.totalPunchDefended = 0;
		} else if (defense == "block_3") {
			playerAnimation.isCovered = false;
		}
	}
}
