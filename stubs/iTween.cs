// Replacement for the iTween plug-in, written from the scripts' calls: RotateAdd turns its target
// frame by frame over the given time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 amount;
	float time, elapsed;

	// Keys are read without regard to case.
	public static Hashtable Hash (params object[] args) {
		var table = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// Adds the x, y and z degrees to the target's rotation over "time" seconds (1 when not given).
	public static void RotateAdd (GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween> ();
		tween.amount = new Vector3 (Read (args, "x"), Read (args, "y"), Read (args, "z"));
		tween.time = args.ContainsKey ("time") ? Read (args, "time") : 1;
	}

	static float Read (Hashtable args, string key) { return Convert.ToSingle (args[key] ?? 0); }

	void Update () {
		float step = Math.Min (Time.deltaTime, time - elapsed);
		elapsed += step;
		transform.localEulerAngles = transform.localEulerAngles + amount * (step / time);
		if (elapsed >= time) gameObject.components.Remove (this);
	}
}
