using UnityEngine;

// The game's state, shared by every scene; what outlasts the game is kept in PlayerPrefs.
public static class GameConstants {
	public enum GameMode { NORMAL, TUTORIAL }
	public enum WinStatus { NONE, WIN, LOSE }

	public static GameMode mode;
	public static WinStatus winStatus;
	public static float enemyLife = 100;
	// The combo bar's fill, from 0 to 1.
	public static float playerComboStamina;
	public static int totalPunchesDefendable = 5;
	public static int mySelectedTeam;
	public static SystemLanguage language;
	// How far the player has come in the world championship and in sudden death.
	public static int wcCurrentMatch, suddenDeathCurrentMatch;

	public static void loadMySelectedTeam () {
		mySelectedTeam = PlayerPrefs.GetInt ("MySelectedTeam");
	}

	public static void saveMySelectedTeam () {
		PlayerPrefs.SetInt ("MySelectedTeam", mySelectedTeam);
	}

	public static string getPlayerName () {
		return PlayerPrefs.GetString ("PlayerName", "Player");
	}

	public static void UserPlayed () {
		PlayerPrefs.SetInt ("UserPlayed", 1);
	}

	public static void wcQuitAndResetStaticVariables () {
		wcCurrentMatch = 0;
	}

	public static void SuddenDeathQuitAndResetStaticVariables () {
		suddenDeathCurrentMatch = 0;
	}

	public static bool isItemUnlocked (string item) {
		return PlayerPrefs.GetInt (item) == 1;
	}

	public static void unlockItem (string item) {
		PlayerPrefs.SetInt (item, 1);
	}

	// The system's language becomes the game's.
	public static SystemLanguage getSystemLanguage () {
		language = Application.systemLanguage;
		return language;
	}
}
