// The start: plays Unity's part for the game's scripts. It builds the menu and fight scenes, loads
// the menu, runs the frames and turns typed lines into the buttons' calls.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes {
	public const float FrameTime = 1 / 30f;

	public static void Register () {
		SceneManager.Register ("Menu", Menu);
		SceneManager.Register ("Fight", Fight);
	}

	// The header, the customization menu and the fighter shown.
	public static void Menu () {
		var header = new GameObject ("Header") { tag = "Header" };
		var headerMenu = header.AddComponent<HeaderMenuListener> ();
		headerMenu.homeButton = Child ("HomeButton", header);
		headerMenu.settingButton = Child ("SettingButton", header);
		headerMenu.coinsLabel = Child ("Coins", header).AddComponent<UILabel> ();
		var menu = new GameObject ("CustomizationMenu");
		menu.AddComponent<playerCustomizationSelectionmenu> ().playerName = Child ("PlayerName", menu).AddComponent<UILabel> ();
		new GameObject ("Fighter") { tag = "MyPlayer" };
	}

	// The HUD comes first, so that its combo bar is up to date when the controls read it. The
	// fighters face each other, their gloves in front of them.
	public static void Fight () {
		var hud = new GameObject ("HUD") { tag = "HUD" };
		var hudMenu = hud.AddComponent<HUDMenu> ();
		hudMenu.playerComboBar = Child ("ComboBar", hud).AddComponent<UISlider> ();
		hudMenu.ComboStamina = new[] { "AttackCombo", "AttackKickCombo_1", "AttackKickCombo_2", "AttackKickCombo_3" }.Select (name => Child (name, hud)).ToArray ();
		foreach (var button in hudMenu.ComboStamina) button.SetActive (false);
		var managers = new GameObject ("Managers");
		managers.AddComponent<LevelManager> ();
		managers.AddComponent<ClickManager> ();

		var player = new GameObject ("MyPlayer") { tag = "MyPlayer", layer = LayerMask.NameToLayer ("Player") };
		player.AddComponent<Animator> ();
		player.AddComponent<playerAnimation> ();
		player.AddComponent<playerCombat> ();
		player.AddComponent<SphereCollider> ();
		var glove = Child ("PlayerGlove", player);
		glove.transform.localPosition = new Vector3 (0, 0, 0.5f);
		glove.AddComponent<PlayerAnimationControllerScript> ();

		var enemy = new GameObject ("Enemy") { tag = "OponentTeam", layer = LayerMask.NameToLayer ("Enemy") };
		enemy.transform.localPosition = new Vector3 (0, 0, 3);
		enemy.transform.localEulerAngles = new Vector3 (0, 180, 0);
		enemy.AddComponent<Animation> ();
		enemy.AddComponent<AiAnimation> ();
		enemy.AddComponent<SphereCollider> ();
		enemy.AddComponent<AnimationMixer> ().shoulder = Child ("Shoulder", enemy).transform;
		var enemyGlove = Child ("EnemyGlove", enemy);
		enemyGlove.transform.localPosition = new Vector3 (0, 0, 0.5f);
		enemyGlove.AddComponent<RaycasterScript> ();
		enemyGlove.AddComponent<EnemyAnimationControllerScript> ();

		var controls = new GameObject ("Controls");
		var listener = controls.AddComponent<ActionSwipeListener> ();
		listener.comboButton = Child ("ComboButton", hud);
		listener.maxComboNumber = hudMenu.ComboStamina.Length;
		controls.AddComponent<ControllerScript> ();
	}

	static GameObject Child (string name, GameObject parent) {
		var child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	// "<object> <method>" as a button sends it, "mouse <x> <y>" or "wait <seconds>".
	public static void Type (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length < 2) return;
		if (words[0] == "wait") {
			for (int frames = (int)Math.Round (Number (words[1]) / FrameTime); frames > 0; frames--) PlayerLoop.Frame (FrameTime);
		} else if (words[0] == "mouse" && words.Length > 2) {
			Input.mousePosition = new Vector3 (Number (words[1]), Number (words[2]), 0);
		} else if (GameObject.Find (words[0]) is GameObject target) {
			target.SendMessage (words[1]);
		} else {
			Console.WriteLine ("No object named " + words[0]);
		}
	}

	static float Number (string word) {
		return float.Parse (word, CultureInfo.InvariantCulture);
	}
}

static class Program {
	static void Main () {
		Scenes.Register ();
		SceneManager.LoadScene ("Menu");
		PlayerLoop.Frame (Scenes.FrameTime);
		string line;
		while ((line = Console.ReadLine ()) != null) Scenes.Type (line);
	}
}
