using UnityEngine;

public class ClickManager : MonoBehaviour {
	public static ClickManager instance;
	private int tapFrame = -1;
	private float tapTime = -1, lastTapTime = -1;

	void Start () {
		instance = this;
	}

	/// <summary>
	/// True when this tap comes within 0.2 seconds of the one before. A release may ask more than
	/// once: the calls of one frame are the same tap.
	/// </summary>
	public bool DoubleClick () {
		if (tapFrame != Time.frameCount) {
			tapFrame = Time.frameCount;
			lastTapTime = tapTime;
			tapTime = Time.time;
		}
		return tapTime - lastTapTime < 0.2f;
	}
}
