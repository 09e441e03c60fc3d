using UnityEngine;

/// <summary>
/// Oscillates x and y scale between 1-limit and 1+limit at intensity units per second, starting by
/// shrinking. z is always 1.
/// </summary>
public class ScaleAnimation : MonoBehaviour {

	public float intensity = 1;
	public float limit = 1;
	float sc;
	float offset = -1;
	// Use this for initialization
	void Start () {
		sc = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		sc = sc + offset * intensity * Time.deltaTime;
		if(sc > 1 + limit) {
			sc = 1 + limit;
			offset = -1;
		}
		else if(sc < 1 - limit) {
			sc = 1 - limit;
			offset = 1;
		}
		transform.localScale = new Vector3(sc, sc, 1);
	}

	/// <summary>
	/// Restores scale 1 and not the scale read in Start.
	/// </summary>
	void OnDisable() {
		transform.localScale = new Vector3(1, 1, 1);
	}
}
