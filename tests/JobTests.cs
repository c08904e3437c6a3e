/*
 * Checks the fight controls, the tutorial, the customization menu and the enemy's casting by what
 * the game prints, by the animator's state and by the shared static fields. A scene is loaded by
 * asking for it and running one frame, and time passes only in whole frames of FrameTime, so every
 * wait below is a frame count. Console output is captured, so each Debug.Log line can be searched.
 * Only a few statics are reset per test; PlayerPrefs and MenuManager's states carry over, so a
 * test sets the keys and states it depends on.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test builds its scene as the start does, then types the start's lines.
public class JobTests {
	/// <summary>
	/// Receives all Debug.Log and print output; tests search it or clear its builder to look at one
	/// step alone.
	/// </summary>
	StringWriter printed = new StringWriter ();

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every one, but it resets only
	/// the statics listed.
	/// </summary>
	public JobTests () {
		Console.SetOut (printed);
		Scenes.Register ();
		GameConstants.playerComboStamina = 0;
		GameConstants.winStatus = GameConstants.WinStatus.NONE;
		AiScript.enemyCurrentState = AiScript.enemyState.idle;
	}

	/// <summary>
	/// LoadScene only marks the scene pending; this frame builds it, then runs Start and the first
	/// Update on its scripts.
	/// </summary>
	static void Load (string scene) {
		SceneManager.LoadScene (scene);
		PlayerLoop.Frame (Scenes.FrameTime);
	}

	static void Type (params string[] lines) {
		foreach (var line in lines) Scenes.Type (line);
	}

	// A tap, or a swipe by x and y pixels, on the left or right end.
	static void Swipe (string end, int x = 0, int y = 0) {
		// The pointer is placed at 0,0 before the press and moved before the release, so each
		// message finds it at the swipe's start or end; a tap moves it nowhere.
		Type ("mouse 0 0", "Controls " + end + "EndSwipePressed", $"mouse {x} {y}", "Controls " + end + "EndSwipeReleased");
	}

	/// <summary>
	/// In the fight scene the player is named MyPlayer; the menu's fighter has other names, so this
	/// serves the fight tests.
	/// </summary>
	static GameObject Player { get { return GameObject.Find ("MyPlayer"); } }
	/// <summary>
	/// Animator.state stays null until the first Play.
	/// </summary>
	static string Playing { get { return Player.GetComponent<Animator> ().state; } }
	static GameObject Enemy { get { return GameObject.Find ("Enemy"); } }
	/// <summary>
	/// activeSelf, so a button counts as shown even while the HUD itself is hidden.
	/// </summary>
	static GameObject[] ComboButtonsShown { get { return HUDMenu.Share.ComboStamina.Where (b => b.activeSelf).ToArray (); } }

	[Fact]
	public void TapsPlayJabOrCrossAfterADelay_SwipesHooksOrUppercuts_TwoQuickTapsTheDoublePunch () {
		Load ("Fight");
		Swipe ("right");
		// Right after the tap nothing plays yet; the cross is expected only after a quarter
		// second.
		Assert.Null (Playing);
		Type ("wait 0.25");
		Assert.Equal ("cross", Playing);
		// 0.6 seconds is 18 frames, past the 0.5 punchTime, so playIdleAnimation has cleared the
		// attack flag before the next swipe.
		Type ("wait 0.6");
		Swipe ("left", 10, 5);
		Type ("wait 0.25");
		Assert.Equal ("jab", Playing);
		Type ("wait 0.6");
		Swipe ("left", 40);
		Assert.Equal ("hook_left", Playing);
		Type ("wait 0.6");
		Swipe ("right", 0, 40);
		Assert.Equal ("uppercutright", Playing);
		// A short punchTime keeps one punch's attack flag from still being set when the second tap
		// of a pair arrives.
		Player.GetComponent<playerCombat> ().punchTime = 0.05f;
		foreach (var (end, single) in new[] { ("right", "cross"), ("left", "jab") }) {
			Type ("wait 0.6");
			// Clearing the capture limits the check below to this pair of taps.
			printed.GetStringBuilder ().Clear ();
			Swipe (end);
			// 0.1 seconds is 3 frames, inside ClickManager's 0.2-second double-tap window.
			Type ("wait 0.1");
			Swipe (end);
			Assert.Equal ("double_punch", Playing);
			Type ("wait 0.3");
			// Neither tap may play the single punch, even after the delay in which a lone tap's
			// punch would have played.
			Assert.DoesNotContain ("plays " + single, printed.ToString ());
		}
	}

	[Fact]
	public void AttacksNeedCanAct_AndOneGivenWhileAPunchPlaysIsDropped () {
		Load ("Fight");
		Player.GetComponent<playerCombat> ().canAct = false;
		Type ("Controls AttackJab");
		Assert.Null (Playing);
		Player.GetComponent<playerCombat> ().canAct = true;
		// The cross comes while the jab's attack flag is still set and is expected to be dropped.
		Type ("Controls AttackJab", "Controls AttackCross");
		Assert.Equal ("jab", Playing);
		// After 0.6 seconds playIdleAnimation has run and the flag is clear again.
		Type ("wait 0.6", "Controls AttackCross");
		Assert.Equal ("cross", Playing);
	}

	[Fact]
	public void BlockRaisesAndLowersTheGuard_WhichDropsPastThePunchesItCanTake () {
		Load ("Fight");
		Type ("Controls AttackCovered");
		Assert.Equal ("block_2", Playing);
		Type ("Controls blockPressed");
		Assert.True (playerAnimation.isCovered);
		Type ("Controls blockReleased");
		Assert.Equal ("block_3", Playing);
		Assert.False (playerAnimation.isCovered);
		Type ("Controls blockPressed");
		// At exactly the limit of 5 the guard is expected to stay up; one more punch, below,
		// brings it down.
		playerAnimation.totalPunchDefended = GameConstants.totalPunchesDefendable;
		Type ("wait 0.1");
		Assert.Equal ("block_1", Playing);
		playerAnimation.totalPunchDefended++;
		Type ("wait 0.1");
		Assert.False (playerAnimation.isCovered);
	}

	[Fact]
	public void AFullComboBarShowsOneButton_PressingItPlaysItsComboAndEmptiesTheBar () {
		// Set before loading, so the HUD's first Update already copies a full bar.
		GameConstants.playerComboStamina = 1;
		Load ("Fight");
		// The half second leaves frames for the controls to read the bar and show a button.
		Type ("wait 0.5");
		var shown = Assert.Single (ComboButtonsShown);
		// A button's name is also the method it sends to Controls, so typing it acts as a press.
		Type ("Controls " + shown.name);
		Assert.StartsWith ("Combo_", Playing);
		Assert.False (shown.activeSelf);
		// ComboAttack is sent after the combo has played out, and the bar and totalCombo are read
		// after it.
		Type ("wait 0.6", "Controls ComboAttack");
		Assert.Equal (0, HUDMenu.Share.playerComboBar.value);
		Assert.Empty (ComboButtonsShown);
		Assert.Equal (1, GameObject.Find ("Controls").GetComponent<ActionSwipeListener> ().totalCombo);
	}

	[Fact]
	public void NoComboButtonInSeconds31To49_OrWhileTheEnemyBreathes () {
		GameConstants.playerComboStamina = 1;
		Load ("Fight");
		// LevelManager.Update keeps adding deltaTime, so 40 becomes 40.1 over the 3 frames, still
		// inside the window.
		LevelManager.instance.currentSecond = 40;
		Type ("wait 0.1");
		Assert.Empty (ComboButtonsShown);
		LevelManager.instance.currentSecond = 50;
		// At 50 the time rule no longer holds, so only the breathing state can keep the button
		// hidden.
		AiScript.enemyCurrentState = AiScript.enemyState.breathing;
		Type ("wait 0.1");
		Assert.Empty (ComboButtonsShown);
		AiScript.enemyCurrentState = AiScript.enemyState.idle;
		Type ("wait 0.1");
		Assert.Single (ComboButtonsShown);
	}

	[Fact]
	public void TheTutorialCountsEachMoveOnce_AndAllEightUnlockIt () {
		// PlayerPrefs is a static dictionary that no test clears, so the lock is set back to 0
		// here.
		PlayerPrefs.SetInt ("Tutorial", 0);
		GameConstants.playerComboStamina = 1;
		Load ("Menu");
		// With the tutorial locked, done is expected to start it; the wait gives the pending scene
		// its frame to load.
		Type ("CustomizationMenu doneButtonClicked", "wait 0.1");
		// The seven swipes give jab, jab again, cross, both hooks and both uppercuts, and the
		// repeated jab must not count twice; each 0.8-second wait lets a tap's delayed punch play
		// and the double-tap window close.
		foreach (var (end, x, y) in new[] { ("left", 0, 0), ("left", 0, 0), ("right", 0, 0), ("left", 40, 0), ("right", 40, 0), ("left", 0, 40), ("right", 0, 40) }) {
			Swipe (end, x, y);
			Type ("wait 0.8");
		}
		// Two right taps 0.1 seconds apart make the double tap, the seventh distinct move.
		Swipe ("right");
		Type ("wait 0.1");
		Swipe ("right");
		Type ("wait 0.8");
		// The tutorial shows no combo button, even with a full bar, so the combo is sent by name.
		Assert.Empty (ComboButtonsShown);
		Type ("Controls AttackCombo", "wait 0.1");
		// SendMessage logs "has no receiver" when no script on Controls has the method.
		Assert.DoesNotContain ("has no receiver", printed.ToString ());
		Assert.Contains ("combo done, 8 of 8", printed.ToString ());
		Assert.True (GameConstants.isItemUnlocked ("Tutorial"));
		Assert.Equal (GameConstants.GameMode.NORMAL, GameConstants.mode);
		// The tutorial's end has loaded the menu, and with Tutorial unlocked done now opens the
		// main menu.
		Type ("CustomizationMenu doneButtonClicked");
		Assert.NotNull (GameObject.Find ("MainMenu(Clone)"));
	}

	[Fact]
	public void OpeningLoadsTheSavedTeamAndName_AndHidesHomeAndSettings () {
		// Saved before loading, so the menu's Start finds them.
		PlayerPrefs.SetString ("PlayerName", "Rocky");
		PlayerPrefs.SetInt ("MySelectedTeam", 2);
		Load ("Menu");
		Assert.Equal ("Rocky", GameObject.Find ("PlayerName").GetComponent<UILabel> ().text);
		Assert.Equal (2, ControllerScript.team1);
		// Find skips inactive objects, so the buttons count as hidden here.
		Assert.Null (GameObject.Find ("HomeButton"));
		Assert.Null (GameObject.Find ("SettingButton"));
		Assert.Equal (MenuManager.MenuState.PLAYER_CUSTOM_MENU, MenuManager.state);
	}

	[Fact]
	public void EditingAPartOpensItsMenuInItsState_AndTheNameTheProfileMenu () {
		// The empty entry stands for the name editor. The expected state is (i + 1) % 9: Gloves at
		// 0 gives GLOVE_MENU, TattooStyle at 7 gives TATTOO_MENU, and the name at 8 wraps to
		// MAIN_CUSTOMMENU_STATE.
		var parts = new[] { "Gloves", "Beard", "Moustache", "HairStyle", "BodyStyle", "ShortsStyle", "ShoesStyle", "TattooStyle", "" };
		for (int i = 0; i < parts.Length; i++) {
			// Each part gets a fresh menu scene, since the one before has left the customization
			// menu.
			Load ("Menu");
			Type (parts[i] == "" ? "CustomizationMenu PlayerNameEditMenu" : "CustomizationMenu select" + parts[i] + "Menu", "wait 0.1");
			Assert.NotNull (GameObject.Find (parts[i] == "" ? "PlayerProfileMenu(Clone)" : "PostCustomizationMenu(Clone)"));
			Assert.Null (GameObject.Find ("CustomizationMenu"));
			Assert.Equal ((editPlayerMenuListener.customPlayerMenuState)((i + 1) % 9), editPlayerMenuListener.customMenuState);
		}
	}

	[Fact]
	public void PickingAFighterSavesIt_AndShowsOneNewFighterTurningOnce () {
		Load ("Menu");
		// The clone's name and MyPlayer tag come from Resources.Load, which reads the prefab
		// file's m_TagString line.
		Type ("CustomizationMenu Player3", "wait 0.2");
		Assert.Equal (3, PlayerPrefs.GetInt ("SelectedPlayer"));
		Assert.Null (GameObject.Find ("Fighter"));
		var first = GameObject.FindGameObjectWithTag ("MyPlayer");
		Assert.Equal ("Player_Menu(Clone)", first.name);
		// The 4.2 seconds must let one full turn finish; 360 is checked to 3 decimal places
		// because the angle is summed frame by frame.
		Type ("CustomizationMenu Player1", "wait 4.2");
		var shown = GameObject.FindGameObjectWithTag ("MyPlayer");
		Assert.NotSame (first, shown);
		Assert.Equal (360, shown.transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void DoneLeavesForTheMainOrVersusMenu_AndAChangedTeamResetsModeProgress () {
		GameConstants.unlockItem ("Tutorial");
		PlayerPrefs.SetInt ("Coins", 7);
		// Both progress counters start at 2, so a reset to 0 shows.
		GameConstants.wcCurrentMatch = GameConstants.suddenDeathCurrentMatch = 2;
		Load ("Menu");
		Type ("CustomizationMenu doneButtonClicked", "wait 0.1");
		Assert.NotNull (GameObject.Find ("MainMenu(Clone)"));
		Assert.Null (GameObject.Find ("CustomizationMenu"));
		Assert.Equal (MenuManager.MenuState.MAIN_MENU, MenuManager.state);
		Assert.NotNull (GameObject.Find ("HomeButton"));
		Assert.NotNull (GameObject.Find ("SettingButton"));
		Assert.Equal ("7", GameObject.Find ("Coins").GetComponent<UILabel> ().text);
		// The team did not change, so world championship progress is kept.
		Assert.Equal (2, GameConstants.wcCurrentMatch);

		// The versus substate and a team changed after the menu opened send done down the other
		// path.
		MenuManager.subState = MenuManager.SubMenuState.VERSUS;
		Load ("Menu");
		GameConstants.mySelectedTeam++;
		Type ("CustomizationMenu doneButtonClicked");
		// Reset at once, as the constructor leaves MenuManager's statics alone.
		MenuManager.subState = MenuManager.SubMenuState.NONE;
		Assert.NotNull (GameObject.Find ("VersusMenu3d(Clone)"));
		Assert.Equal (0, GameConstants.wcCurrentMatch);
		Assert.Equal (0, GameConstants.suddenDeathCurrentMatch);
		Assert.Equal (GameConstants.mySelectedTeam, PlayerPrefs.GetInt ("MySelectedTeam"));
	}

	[Fact]
	public void ThePlayerGloveKeepsTheEnemyDistance_AndCloserThanPointTwoPutsThePlayerToIdle () {
		Load ("Fight");
		// A punchTime of 10 keeps the jab from going back to idle on its own, so idle below can
		// only come from the distance.
		Player.GetComponent<playerCombat> ().punchTime = 10;
		Type ("Controls AttackJab", "wait 0.6");
		Assert.Equal (1.25f, PlayerAnimationControllerScript.gloveDistance, 3);
		Assert.Equal ("jab", Playing);
		// With the enemy at z 1.9 the gloves are expected to be closer than 0.2.
		Enemy.transform.localPosition = new Vector3 (0, 0, 1.9f);
		Type ("wait 0.6");
		Assert.Equal ("idle", Playing);
	}

	[Fact]
	public void TheEnemyRayLogsTheDistanceAndWithinOneGoesIdle_NothingIsCastWithoutAHudOrOnceDecided () {
		Load ("Fight");
		Type ("wait 0.1");
		// 2 matches the gap from the enemy glove at z 2.5 (the enemy at 3, turned 180 degrees, the
		// glove 0.5 ahead of it) to the near side of the player's 0.5 sphere at the origin.
		Assert.Contains ("Did Hit: 2" + Environment.NewLine, printed.ToString ());
		Assert.False (Enemy.GetComponent<Animation> ().IsPlaying ("idle_1"));
		// The ray sees layers 11 and 12.
		Player.layer = 11;
		// The glove now stands at z 1.4, 0.9 from the player's sphere, within one unit.
		Enemy.transform.localPosition = new Vector3 (0, 0, 1.9f);
		Type ("wait 0.1");
		Assert.True (Enemy.GetComponent<Animation> ().IsPlaying ("idle_1"));
		// FindGameObjectWithTag skips inactive objects, so the HUD is no longer found.
		GameObject.Find ("HUD").SetActive (false);
		// gloveDistance staying 0 below shows that no new distance was written.
		PlayerAnimationControllerScript.gloveDistance = 0;
		Type ("wait 0.6");
		Assert.EndsWith ("Condition false for raycasting " + Environment.NewLine, printed.ToString ());
		Assert.Equal (0, PlayerAnimationControllerScript.gloveDistance);
		Load ("Fight");
		// A decided fight is expected to stop the casting even with the HUD present.
		GameConstants.winStatus = GameConstants.WinStatus.WIN;
		Type ("wait 0.1");
		Assert.EndsWith ("Condition false for raycasting " + Environment.NewLine, printed.ToString ());
	}

	[Fact]
	public void TheEnemyGloveControllerFindsThePlayerLayerAndTheAiAnimation () {
		Load ("Fight");
		var controller = GameObject.Find ("EnemyGlove").GetComponent<EnemyAnimationControllerScript> ();
		var fields = BindingFlags.NonPublic | BindingFlags.Instance;
		// The fields are private, so they are read by reflection.
		Assert.Equal (12, typeof (EnemyAnimationControllerScript).GetField ("playerLayer", fields).GetValue (controller));
		Assert.Same (Enemy.GetComponent<AiAnimation> (), typeof (EnemyAnimationControllerScript).GetField ("aiAnimation", fields).GetValue (controller));
	}

	[Fact]
	public void TheMixerSetsItsLayersUpStopped_AndMergePutsTheHighOneOverTheLow () {
		Load ("Fight");
		// The mixer prints this line as the scene loads.
		Assert.Contains ("hello world", printed.ToString ());
		var animation = Enemy.GetComponent<Animation> ();
		Assert.Equal (WrapMode.Loop, animation["cross"].wrapMode);
		Assert.Equal (new[] { 0, 1, 2 }, new[] { "standard_walk_inPlace", "cross", "running_inPlace" }.Select (s => animation[s].layer));
		Assert.Same (GameObject.Find ("Shoulder").transform, Assert.Single (animation["cross"].mixingTransforms));
		Assert.Same (Enemy.transform, Assert.Single (animation["box_walk"].mixingTransforms));
		// After the merge the high animation keeps layer 2 and plays, while cross drops from layer
		// 1 to 0.
		Enemy.GetComponent<AnimationMixer> ().MergeTwoAnimations ("running_inPlace", "cross");
		Assert.Equal (0, animation["cross"].layer);
		Assert.Equal (2, animation["running_inPlace"].layer);
		Assert.True (animation.IsPlaying ("running_inPlace"));
	}
}
