using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerScript : MonoBehaviour {
	public static int team1;
	// The tutorial's moves done so far, each counted once.
	private HashSet<string> tutorialMoves = new HashSet<string> ();

	public static void displayTutorial () {
		GameConstants.mode = GameConstants.GameMode.TUTORIAL;
		SceneManager.LoadScene ("Fight");
	}

	// The tutorial's progress messages, sent by ActionSwipeListener beside this script.
	void jabPerformed () { tutorialMovePerformed ("jab"); }
	void crossPerformed () { tutorialMovePerformed ("cross"); }
	void upperCutLeftPerformed () { tutorialMovePerformed ("upper cut left"); }
	void upperCutRightPerformed () { tutorialMovePerformed ("upper cut right"); }
	void doubleTapPerformed () { tutorialMovePerformed ("double tap"); }
	void hookLeftPerformed () { tutorialMovePerformed ("hook left"); }
	void hookRightPerformed () { tutorialMovePerformed ("hook right"); }
	void comboPerformed () { tutorialMovePerformed ("combo"); }

	// With all eight moves done the tutorial is unlocked and the menu comes back.
	void tutorialMovePerformed (string move) {
		if (!tutorialMoves.Add (move)) return;
		print ("Tutorial: " + move + " done, " + tutorialMoves.Count + " of 8");
		if (tutorialMoves.Count == 8) {
			GameConstants.unlockItem ("Tutorial");
			GameConstants.mode = GameConstants.GameMode.NORMAL;
			SceneManager.LoadScene ("Menu");
		}
	}
}
