/*
 * Turns UI button presses and screen swipes into player attacks and blocks, and shows a combo
 * button when the match allows one. The press and release handlers record pointer positions and
 * choose an attack from the swipe direction or from a tap or double tap. That choice reaches
 * playerCombat.CallAttack as a move name through one of the Attack methods. Each attack method
 * first checks playerCombat.canAct and the Animator's "attack" flag, so input that arrives
 * mid-punch is dropped. In tutorial mode most attacks also send a message named after the move to
 * this GameObject's components. Each frame, Update runs the combo-button visibility rule and
 * forces a block release once too many punches have been defended.
 */
using UnityEngine;

public class ActionSwipeListener : MonoBehaviour {
	private playerCombat playerCombatScript;
	private playerAnimation playeranimation;

	public int clickCount;
	public int totalCombo;
	
	public Vector3 initialPosition;
	public Vector3 finalPosition;
	public float swipeDistanceY,swipeDistanceX;
	public bool hasTouched;
	
	public bool leftShield,rightShield,isBlocked;
	private float blockTime;
	private float playerEnemyGap;

	private GameObject player,enemy;
	
	public GameObject comboButton, defendButton;

	public int comboNumber;
	public int minComboNumber;
	public int maxComboNumber;
	public bool isComboButtonActive;
	// Use this for initialization
	void Start () {
		comboButton.SetActive (false);
		// Start caches the player's combat and animation components and both fighters by tag, so
		// objects tagged MyPlayer and OponentTeam must already exist when this runs; Update uses
		// the cached pair for playerEnemyGap.
		playerCombatScript = GameObject.FindGameObjectWithTag ("MyPlayer").GetComponent<playerCombat> ();
		playeranimation = GameObject.FindGameObjectWithTag ("MyPlayer").GetComponent<playerAnimation> ();
		player = GameObject.FindGameObjectWithTag ("MyPlayer");
		enemy = GameObject.FindGameObjectWithTag ("OponentTeam");
	}
	
	// Update is called once per frame
	void Update () {

		if (!GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {

			// The combo offer needs the clock outside 31–49 seconds, enemy life above 5, an enemy
			// that is not breathing and a combo bar above 0.95; at second 40, for example, the
			// else branch hides every combo button.
			if((LevelManager.instance.currentSecond >= 50 || LevelManager.instance.currentSecond <= 30)
				&& GameConstants.enemyLife > 5f && AiScript.enemyCurrentState != AiScript.enemyState.breathing
				&& HUDMenu.Share.playerComboBar.value > 0.95f){


				// While the offer holds, the player's state is set to offensive every frame.
				playerCombat.playerCurrentState = playerCombat.playerState.offensive;
				// isComboButtonActive keeps one random pick per offer; without it a new button
				// index would be rolled every frame while the condition holds.
				if(!isComboButtonActive){
					// The int overload of Random.Range excludes the maximum, so with min 0 and max
					// 3 the index is 0, 1 or 2, all inside the range that the else loop hides.
					comboNumber = Random.Range(minComboNumber, maxComboNumber);
					HUDMenu.Share.ComboStamina[comboNumber].SetActive(true);
					isComboButtonActive = true;
				}

			}else{

				for(int i = 0; i<maxComboNumber; i++){
					HUDMenu.Share.ComboStamina[i].SetActive(false);
					isComboButtonActive = false;
				}
			}
		}
		// Releases the guard once the covered player has absorbed more punches than
		// GameConstants.totalPunchesDefendable.
		if (playerAnimation.isCovered && playerAnimation.totalPunchDefended > GameConstants.totalPunchesDefendable) {
			blockReleased();
		}
		
		playerEnemyGap = Vector3.Distance (enemy.transform.position, player.transform.position);
	}
	
	/// <summary>
	/// Each Attack method is a guarded front for CallAttack: nothing happens while canAct is false
	/// or while the attack animation flag is set.
	/// </summary>
	public void AttackJab() {
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				playerCombatScript.CallAttack("jab");
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					SendMessage ("jabPerformed");
				}
			}
		}
	}
	
	public void AttackCross() {
		
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				playerCombatScript.CallAttack("cross");
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					SendMessage ("crossPerformed");
				}
			}
		}
	}
	
	public void AttackUpperCutLeft() {
		
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				playerCombatScript.CallAttack("uppercutleft");
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					SendMessage ("upperCutLeftPerformed");
				}
			}
		}
	}
	
	public void AttackUpperCutRight() {
		
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				playerCombatScript.CallAttack("uppercutright");
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					SendMessage ("upperCutRightPerformed");
				}
			}
		}
	}
	
	public void attackDoublePunch() {
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				playerCombatScript.CallAttack("double_punch");
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					SendMessage ("doubleTapPerformed");
				}
			}
		}
	}
	
	public void AttackSwipe() {
		
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				playerCombatScript.CallAttack("hook_left");
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					SendMessage ("hookLeftPerformed");
				}
			}
		}
	}
	
	public void AttackSwipeRight() {
		
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				playerCombatScript.CallAttack("hook_Right");
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					SendMessage ("hookRightPerformed");
				}
			}
		}
	}

	/// <summary>
	/// Outside the tutorial a combo spends the offer: combo stamina is zeroed, and the button at
	/// comboNumber, chosen in Update, is hidden and unflagged so that a new one can be rolled.
	/// </summary>
	public void AttackCombo(){
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				if(!GameConstants.mode.Equals(GameConstants.GameMode.TUTORIAL)){
					playerCombatScript.CallAttack("Combo_Punch");
					GameConstants.playerComboStamina = 0;
					HUDMenu.Share.ComboStamina[comboNumber].SetActive(false);
					isComboButtonActive = false;
				}
				// In the tutorial the move runs without touching stamina or the HUD and only
				// reports comboPerformed.
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					playerCombatScript.CallAttack("Combo_Punch");
					SendMessage ("comboPerformed");
				}
			}
		}
	}

	public void AttackKickCombo_1(){
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				if(!GameConstants.mode.Equals(GameConstants.GameMode.TUTORIAL)){
					playerCombatScript.CallAttack("Combo_Kick_1");
					GameConstants.playerComboStamina = 0;
					HUDMenu.Share.ComboStamina[comboNumber].SetActive(false);
					isComboButtonActive = false;
				}
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					playerCombatScript.CallAttack("Combo_Kick_1");
					SendMessage ("comboPerformed");
				}
			}
		}
	}
	
	public void AttackKickCombo_2(){
		
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				if(!GameConstants.mode.Equals(GameConstants.GameMode.TUTORIAL)){
					playerCombatScript.CallAttack("Combo_Kick_2");
					GameConstants.playerComboStamina = 0;
					HUDMenu.Share.ComboStamina[comboNumber].SetActive(false);
					isComboButtonActive = false;
				}
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					playerCombatScript.CallAttack("Combo_Kick_2");
					SendMessage ("comboPerformed");
				}
			}
		}
	}
	
	public void AttackKickCombo_3(){
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				if(!GameConstants.mode.Equals(GameConstants.GameMode.TUTORIAL)){
					playerCombatScript.CallAttack("Combo_Kick_3");
					GameConstants.playerComboStamina = 0;
					HUDMenu.Share.ComboStamina[comboNumber].SetActive(false);
					isComboButtonActive = false;
				}
				if (GameConstants.mode.Equals (GameConstants.GameMode.TUTORIAL)) {
					playerCombatScript.CallAttack("Combo_Kick_3");
					SendMessage ("comboPerformed");
				}
			}
		}
	}

	//Defend Condition

	public void AttackCovered() {
		playerCombatScript.CallAttack("block_2");
	}

	public void ComboAttack() {
		if (playerCombatScript.canAct) {
			if (!isPlayingPunchAnimation()) {
				// Counts combo presses only; no attack is triggered.
				totalCombo++;
			}
		}
	}
	
	public void rightEndClicked(){
		AttackCross ();
	}
	
	public void leftEndClicked(){
		AttackJab ();
	}
	
	public void rightEndSwipePressed() {
		initialPosition = Input.mousePosition;
	}
	
	/// <summary>
	/// Classifies the gesture by its dominant axis in screen pixels: a start of (100,100) and an
	/// end of (130,105) give dx 30 against dy 5, so a right hook; a mostly vertical move longer
	/// than 10 gives an uppercut.
	/// </summary>
	public void rightEndSwipeReleased() {
		finalPosition = Input.mousePosition;
		swipeDistanceY = Mathf.Abs (finalPosition.y - initialPosition.y);
		swipeDistanceX = Mathf.Abs (finalPosition.x - initialPosition.x);
		if (swipeDistanceX > swipeDistanceY && swipeDistanceX > 10) {
			AttackSwipeRight ();
		} else if (swipeDistanceY > swipeDistanceX && swipeDistanceY > 10) {
			AttackUpperCutRight ();
		} else if (ClickManager.instance.DoubleClick()) {
			attackDoublePunch();
			CancelInvoke ("rightEndClicked");
		} else {
			Invoke ("rightEndClicked", 0.2f);
		}
	}
	
	public void doublePunchAttacked() {
		attackDoublePunch();
	}
	
	public void leftEndSwipePressed() {
		initialPosition = Input.mousePosition;
	}
	
	/// <summary>
	/// Left-side mirror of rightEndSwipeReleased, mapping the gesture to a left hook, a left
	/// uppercut, a double punch or a delayed jab.
	/// </summary>
	public void leftEndSwipeReleased() {
		finalPosition = Input.mousePosition;
		swipeDistanceY = Mathf.Abs (finalPosition.y - initialPosition.y);
		swipeDistanceX = Mathf.Abs (finalPosition.x - initialPosition.x);
		
		if (swipeDistanceX > swipeDistanceY && swipeDistanceX > 10) {
			AttackSwipe ();
		} else if (swipeDistanceY > swipeDistanceX && swipeDistanceY > 10) {
			AttackUpperCutLeft ();
		} else if (ClickManager.instance.DoubleClick()) {
			attackDoublePunch();
			CancelInvoke ("leftEndClicked");
		} else if (ClickManager.instance.DoubleClick()) {
			attackDoublePunch();
			CancelInvoke ("leftEndClicked");
		} else {
			Invoke ("leftEndClicked", 0.2f);
		}
	}
	
	/// <summary>
	/// isBlocked tracks whether the guard is held; blockReleased clears it whether the button or
	/// Update's punch limit calls it.
	/// </summary>
	public void blockPressed() {
		isBlocked =true;
		playerCombatScript.CallDefense ("block_1");
	}
	public void blockReleased() {
		isBlocked = false;
		playerCombatScript.CallDefense ("block_3");
		blockTime = 0;
	}
	
	public bool isPlayingPunchAnimation(){
		// Reads the Animator's "attack" bool on the object carrying playerAnimation; true means a
		// punch is still playing, so new attacks are ignored.
		return playeranimation.gameObject.GetComponent<Animator>().GetBool ("attack");
	}
}
