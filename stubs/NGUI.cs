// Replacement for NGUI's widgets, written from the scripts' calls: a label's text and a slider's value.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour {
	string shown;

	// What the label shows; a change is printed.
	public string text {
		get { return shown; }
		set {
			if (shown != value) Debug.Log (gameObject.name + ": " + value);
			shown = value;
		}
	}
}

public class UISlider : MonoBehaviour {
	float fill;

	// From 0 to 1.
	public float value {
		get { return fill; }
		set { fill = Math.Clamp (value, 0f, 1f); }
	}
}
