/*
 * Makes the attached object pulse by moving its x and y scale back and forth between 1 - limit and
 * 1 + limit, at intensity units per second. It resets the scale to 1 when the object is disabled.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour {

	public float intensity = 1;
	public float limit = 1;
	float scale;
	float direction = -1;
	// Use this for initialization
	void Start () {
		// The pulse starts from the current x scale. If that is outside the range, the first frame
		// clamps it to the nearest edge.
		scale = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		// The scale begins by shrinking because direction starts at -1. Each clamp at an edge
		// reverses the direction.
		scale = scale + direction * intensity * Time.deltaTime;
		if(scale > 1 + limit) {
			scale = 1 + limit;
			direction = -1;
		}
		else if(scale < 1 - limit) {
			scale = 1 - limit;
			direction = 1;
		}
		// Only x and y change; z is fixed at 1.
		transform.localScale = new Vector3(scale, scale, 1);
	}

	void OnDisable() {
		// Restores the unit scale so that the object does not stay partly scaled while it is
		// inactive.
		transform.localScale = new Vector3(1, 1, 1);
	}
}
