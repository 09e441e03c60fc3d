using UnityEngine;
using System.Collections;

/// <summary>
/// A pow hit effect spawned by EyeCandyManager: its sprite takes the color, pops from zero to full
/// scale, stays a moment and is removed.
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class PowAnimScript : MonoBehaviour
{
	private const float SCALE_TIME = 0.2f;
	private const float STAY_TIME = 0.3f;

	public void animate(Color pColor)
	{
		GetComponent<tk2dSprite>().color = pColor;
		transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, Vector3.one, SCALE_TIME).setEase(LeanTweenType.easeOutBack);
		StartCoroutine(removeRoutine());
	}

	IEnumerator removeRoutine()
	{
		yield return new WaitForSeconds(SCALE_TIME + STAY_TIME);
		// The pool has no way back in, so a spent copy is destroyed; Spawn makes new ones.
		Destroy(gameObject);
	}
}
