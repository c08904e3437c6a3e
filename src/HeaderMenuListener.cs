/*
 * Hides or shows the header's home and setting buttons, and writes the saved coin count into the
 * coins label.
 */
using UnityEngine;

public class HeaderMenuListener : MonoBehaviour {
	public GameObject homeButton, settingButton;
	public UILabel coinsLabel;

	public void disableHomeButton () {
		homeButton.SetActive (false);
	}

	public void enableHomeButton () {
		homeButton.SetActive (true);
	}

	public void disableSettingButton () {
		settingButton.SetActive (false);
	}

	public void enableSettingButton () {
		settingButton.SetActive (true);
	}

	public void updateCoins () {
		// A Coins key never saved reads as 0, so the label shows "0".
		coinsLabel.text = "" + PlayerPrefs.GetInt ("Coins");
	}
}
