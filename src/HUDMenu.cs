using UnityEngine;

public class HUDMenu : MonoBehaviour {
	public static HUDMenu Share;
	public UISlider playerComboBar;
	// The combo buttons: AttackCombo and AttackKickCombo_1 to _3, each named after the method it
	// sends to the controls object.
	public GameObject[] ComboStamina;

	void Start () {
		Share = this;
	}

	// The bar shows the combo stamina, so spending it empties the bar.
	void Update () {
		playerComboBar.value = GameConstants.playerComboStamina;
	}
}
