using UnityEngine;
using System;

/// <summary>
/// One fighter's health bar. Health starts from GPC.getCharacterHealth for the spinner's character;
/// defense takes damage before health, and OnKilled is raised once, with the spinner's user, when
/// health reaches zero.
/// </summary>
public class HPBarScript : MonoBehaviour
{
	public static event Action<GPC.User> OnKilled;

	public SpinnerScript spinner;
	public GameObject bar;
	public TextMesh txtVal;
	public GameObject defenseBar;
	public TextMesh txtDefense;

	private float maxHealth, currentHealth, defense;
	private bool isKilled;

	/// <summary>
	/// Called from the spinner's Awake once its character is set; also clears defense and the
	/// killed flag.
	/// </summary>
	public void setHealth()
	{
		maxHealth = GPC.getCharacterHealth(spinner.Character.CharacterId);
		currentHealth = maxHealth;
		defense = 0;
		isKilled = false;
		updateUI();
	}

	public void fillHp(float pHealth)
	{
		if (isKilled)
			return;
		currentHealth = Mathf.Min(maxHealth, currentHealth + pHealth);
		updateUI();
	}

	public void addDefenseValue(float pDefense)
	{
		if (isKilled)
			return;
		defense += pDefense;
		updateUI();
	}

	public void deductHp(float pDamage)
	{
		if (isKilled)
			return;
		float absorbed = Mathf.Min(defense, pDamage);
		defense -= absorbed;
		currentHealth = Mathf.Max(0, currentHealth - (pDamage - absorbed));
		updateUI();
		if (currentHealth <= 0)
		{
			isKilled = true;
			if (OnKilled != null)
				OnKilled(spinner.currentUser);
		}
	}

	public float Health
	{
		get { return currentHealth; }
	}

	public float Defense
	{
		get { return defense; }
	}

	/// <summary>
	/// The bars scale on x by health to maximum, and defense to maximum health (at most 1).
	/// </summary>
	private void updateUI()
	{
		if (bar != null)
		{
			Vector3 s = bar.transform.localScale;
			s.x = maxHealth > 0 ? currentHealth / maxHealth : 0;
			bar.transform.localScale = s;
		}
		if (defenseBar != null)
		{
			Vector3 s = defenseBar.transform.localScale;
			s.x = maxHealth > 0 ? Mathf.Clamp01(defense / maxHealth) : 0;
			defenseBar.transform.localScale = s;
		}
		if (txtVal != null)
			txtVal.text = Mathf.CeilToInt(currentHealth) + "/" + Mathf.CeilToInt(maxHealth);
		if (txtDefense != null)
			txtDefense.text = Mathf.CeilToInt(defense).ToString();
	}
}
