/*
 * Keeps a current energy amount against a maximum and shows it as an X-scaled bar plus a
 * "current/max" label. setEnergyBar sets the maximum and zeroes the amount, and every change
 * redraws.
 */
using UnityEngine;

public class EnergyBarScript : MonoBehaviour
{
	private const float BAR_TWEEN_TIME = 0.15f;
	public GameObject bar;
	public TextMesh txtVal;
	private float maxEnergy, currentEnergy;
	private bool isTweening;

	private void Awake()
	{
	}

	public void setEnergyBar(float pMaxEnergy)
	{
		currentEnergy = 0;
		maxEnergy = pMaxEnergy;
		updateUI();
	}

	public void fillEnergy(float pEnergy)
	{
		currentEnergy += pEnergy;

		if (currentEnergy > maxEnergy)
		{
			currentEnergy = maxEnergy;
		}

		updateUI();
	}

	public void deductEnergy(float pEnergy)
	{
		currentEnergy -= pEnergy;
		updateUI();
	}

	public float Energy
	{
		get
		{
			return currentEnergy;
		}
	}

	private void updateUI()
	{
		// Fill fraction as the bar scale: 15 of 30 gives 0.5, tweened over the short bar time.
		float scale = currentEnergy / maxEnergy;
		LeanTween.scaleX(bar, scale, BAR_TWEEN_TIME);

		txtVal.text = currentEnergy + "/" + maxEnergy;
	}

	private void OnScaleFinished()
	{
		isTweening = false;
	}
}
