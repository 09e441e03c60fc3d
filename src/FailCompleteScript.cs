using UnityEngine;
using GenericMenus;

/// <summary>
/// The result screen. Coins, xp and level are noted when the fight scene starts; the mission
/// complete reply updates the cached gang, so the difference shown is what the fight earned. The
/// level-up screen follows when the level rose, and continue goes back to the main menu. This
/// object stays active; screen holds what shows.
/// </summary>
public class FailCompleteScript : MonoBehaviour
{
	public GameObject screen;
	public GameObject winPanel;
	public GameObject lossPanel;
	public TextMesh txtCoins;
	public TextMesh txtXp;
	public tk2dUIItem btnContinue;
	public GM_UILevelUpScreenController levelUpScreen;

	private int startCoins, startXp, startLevel;

	void Awake()
	{
		startCoins = Constants.getPlayerCoins();
		startXp = Constants.getPlayerXp();
		startLevel = PreferenceManager.getXP_LEVEL();
		screen.SetActive(false);
	}

	void OnEnable()
	{
		btnContinue.OnClick += OnContinuePressed;
	}

	void OnDisable()
	{
		btnContinue.OnClick -= OnContinuePressed;
	}

	public void showFailComplete(GPC.User userKilled)
	{
		bool won = userKilled != GPC.User.Local;
		int coins = Constants.getPlayerCoins() - startCoins;
		winPanel.SetActive(won);
		lossPanel.SetActive(!won);
		txtCoins.text = "+" + coins;
		txtXp.text = "+" + (Constants.getPlayerXp() - startXp) + " XP";
		screen.transform.localScale = Vector3.zero;
		screen.SetActive(true);
		LeanTween.scale(screen, Vector3.one, 0.25f).setEase(LeanTweenType.easeOutBack);

		// The tutorial fight ends the game tutorial; the store tutorial follows on the main menu. From
		// the second win on, the opponent plays in full, as the main menu marks for a returning player.
		if (won)
			PreferenceManager.setGameTutorialShown();
		if (Constants.CachedServerData_GangBO.warwons >= 2)
			PreferenceManager.is2ndWin = true;

		int level = PreferenceManager.getXP_LEVEL();
		if (level > startLevel)
			levelUpScreen.Show(level, coins);
	}

	void OnContinuePressed()
	{
		Constants.isComingFromGameplay = true;
		SwitchScreenScript.Target = "MainMenu";
		Application.LoadLevel("LoadingScene");
	}
}
