using UnityEngine;
using System.Collections;

/// <summary>
/// A thrown weapon spawned by EyeCandyManager: shows the item's sprite, flies from one fighter to
/// the other in THROW_TIME, spinning in the given direction, and is removed on arrival.
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class ThrowItemScript : MonoBehaviour
{
	// Matches the attacker's wait before the hit (CharacterHandler's THROW_ANIM_OFFSET).
	private const float THROW_TIME = 0.25f;
	private const float SPIN_SPEED = 1080f;

	public void throwItem(string itemId, Vector3 from, Vector3 to, float dir)
	{
		GetComponent<tk2dSprite>().SetSprite(itemId);
		transform.position = from;
		StartCoroutine(throwRoutine(from, to, dir));
	}

	IEnumerator throwRoutine(Vector3 from, Vector3 to, float dir)
	{
		float t = 0;
		while (t < THROW_TIME)
		{
			t += Time.deltaTime;
			transform.position = Vector3.Lerp(from, to, Mathf.Clamp01(t / THROW_TIME));
			Vector3 angles = transform.localEulerAngles;
			angles.z += dir * SPIN_SPEED * Time.deltaTime;
			transform.localEulerAngles = angles;
			yield return null;
		}
		Destroy(gameObject);
	}
}
