/*
 * Starts a continuous scale pulse between 1.3 and 1 on its own object when Start runs.
 */
using UnityEngine;

public class UpDownAnimScripts : MonoBehaviour {
	public float mag = 10f;
	public float time = 1f;
	// Use this for initialization
	void Start () {
		gameObject.scaleUpDownContinuous(1.3f, 1f, null);
	}
}
