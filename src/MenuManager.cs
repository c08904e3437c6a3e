/*
 * Static menu and submenu states, kept across scene loads.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	public enum MenuState { PLAYER_CUSTOM_MENU, MAIN_MENU }
	public enum SubMenuState { NONE, VERSUS }
	public static MenuState state;
	public static SubMenuState subState;
}
