using UnityEngine;
using System.Collections;

/// <summary>
/// A row of lights. Blink turns every light off and on again the given number of times; stopping
/// leaves them all on.
/// </summary>
public class LightAnimScript : MonoBehaviour
{
	private const float BLINK_TIME = 0.15f;

	public enum AnimationType
	{
		Blink,
	}

	public GameObject[] lights;

	public void playAnimation(AnimationType type, int times)
	{
		stopCurrentAnim();
		switch (type)
		{
		case AnimationType.Blink:
			StartCoroutine(blinkRoutine(times));
			break;
		}
	}

	public void stopCurrentAnim()
	{
		// One animation runs at a time, so stopping all of this script's coroutines stops it.
		StopAllCoroutines();
		setLights(true);
	}

	IEnumerator blinkRoutine(int times)
	{
		for (int i = 0; i < times; i++)
		{
			setLights(false);
			yield return new WaitForSeconds(BLINK_TIME);
			setLights(true);
			yield return new WaitForSeconds(BLINK_TIME);
		}
	}

	private void setLights(bool on)
	{
		for (int i = 0; i < lights.Length; i++)
			lights[i].SetActive(on);
	}
}
