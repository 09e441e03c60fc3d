/*
 * Runs the slot battle screen. The spin button starts the player and opponent spinners together
 * and stays locked until resumeTurn or tutorialSpinEnable reopens it. The first kill reported by
 * HPBarScript ends the game, plays the death and win animations, and after a delay shows either
 * the tutorial-complete screen or reports the result to the server through setValues. While the
 * first-run tutorial is active, spin ends and resumed turns open tutorial screens in place of the
 * normal flow. updateStats installs the delegates that the top bar and Awake read for health,
 * stamina, cash and level.
 */
using UnityEngine;

using GenericMenus;

public class SlotsGameplayScript : MonoBehaviour {

    public GM_UITopBarController topBar;
	public GameObject inAppButton;
	public tk2dUIItem btnSpin;
	public SpinnerScript playerSpinner;
	public SpinnerScript opponenetSpinner;
	public FailCompleteScript failComplete;

    float NEXT_SPIN_DELAY = 0.1f;
    /// <summary>
    /// Seconds after a kill before showNextScreen runs.
    /// </summary>
    float NEXT_SCREEN_DELAY = 3.0f;

    /// <summary>
    /// Blocks repeat spin clicks until a turn is resumed.
    /// </summary>
    bool isSpinning;
    public GameplayLightManager lightManager;

	public GameObject introDialog;

	public GameplayTutorialScript tutorialScript;
	public InAppScreenHandler inAppScreen;

	void Awake()
	{
		GPC.reset();
		inAppButton.SetActive(false);
        topBar.UpdateCash(GM_UIConstants.getUserCash());
        var userLevelInfo = GM_UIConstants.getUserLevelInfo();
        // Level progress as a 0-1 fraction of this level's XP range; for example, current 150, min
        // 100 and max 200 gives 0.5.
        float xp_progress = (float)(userLevelInfo.USER_LEVEL_CURRENT_XP - userLevelInfo.USER_LEVEL_MIN_XP) / (userLevelInfo.USER_LEVEL_MAX_XP - userLevelInfo.USER_LEVEL_MIN_XP);
        topBar.UpdateLevelUI(userLevelInfo.USER_LEVEL, xp_progress);
		// The tutorial runs only when it has not been shown yet, and the intro dialog is hidden
		// while it runs.
		if (!PreferenceManager.getGameTutorialShowin ()) {
			introDialog.SetActive(false);
			tutorialScript.showTutorial();
		}
		else{
			tutorialScript.gameObject.SetActive(false);
		}
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "SpinScreen","EquipWeaponsDialogue");
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SpinScreen");
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable, so the static events keep no reference to a
    /// disabled screen.
    /// </summary>
    void OnEnable()
    {
        btnSpin.OnClick += OnSpinClicked;
        SpinnerScript.OnSpinningFinished += OnSpinEnd;
        HPBarScript.OnKilled += OnKilled;
        GM_UITopBarController.onBackPressed += onTopBarBackPressed;
    }
    void OnDisable()
    {
        btnSpin.OnClick -= OnSpinClicked;
        SpinnerScript.OnSpinningFinished -= OnSpinEnd;
        HPBarScript.OnKilled -= OnKilled;
        GM_UITopBarController.onBackPressed -= onTopBarBackPressed;
    }

    void onTopBarBackPressed()
    {
        // Back is ignored while the tutorial runs; otherwise it closes the in-app screen if that
        // is open, or returns to the main menu through the loading scene.
        if (!PreferenceManager.getGameTutorialShowin())
        {
            return;
        }

        if (!GPC.inAppShowing)
        {
            SwitchScreenScript.Target = "MainMenu";
            Application.LoadLevel("LoadingScene");
        }
        else
        {
            GPC.inAppShowing = false;
            inAppScreen.Hide();
        }
    }

    void OnKilled(GPC.User userKilled)
    {
        // isGameOver makes only the first kill count; later kills and spin clicks are ignored.
        if (!GPC.isGameOver)
        {
			playerSpinner.energyBarHandler.disableAllButtons();
            SoundManager.Instance.playNormalSound("die", 0.0f);
            if (userKilled == GPC.User.Local)
            {
                playerSpinner.deathAnimation();
                opponenetSpinner.winAnimation();
            }
            else
            {
                opponenetSpinner.deathAnimation();
                playerSpinner.winAnimation();
            }
            lightManager.lightScript.playAnimation(LightAnimScript.AnimationType.Blink, 2);
            GPC.isGameOver = true;
            btnSpin.collider.enabled = false;
            // Saved for showNextScreen, because Invoke calls it without arguments.
            killedUser = userKilled;
            if (!PreferenceManager.getGameTutorialShowin())
            {
                Invoke("showTutorialComplete", 2.5f);
            }
            else
            {
                Invoke("showNextScreen", NEXT_SCREEN_DELAY);
            }
        }
    }

	void showTutorialComplete(){
		tutorialScript.showTutorialComplete ();
	}
	
    GPC.User killedUser;
    public void showNextScreen()
    {
		GM_UILoadingScreenController.ShowLoadingScreen("Saving");
        setValues(killedUser);
    }

    void OnSpinClicked()
    {
		if (GPC.isGameOver) {
			return;
		}
        // Both spinners start together, and the button stays disabled until resumeTurn or
        // tutorialSpinEnable.
        if (!isSpinning)
        {
            isSpinning = true;
            btnSpin.collider.enabled = false;
			playerSpinner.spin();
            opponenetSpinner.spin ();
        }
    }

    void OnSpinEnd()
    {
		// Only the tutorial reacts to a spin end here: steps 1 and 3 open their screens after 0.75
		// seconds.
		if (PreferenceManager.getGameTutorialShowin())
			return;
		switch (GPC.TUTORIAL_STEP_NUMBER) {
		case 1:
			Invoke("tutorialPunch",0.75f);
			break;
		case 3:
			Invoke("tutorialBaseball",0.75f);
			break;
		}
    }
	void tutorialPunch(){
		tutorialScript.showPunchScreen();
	}
	void tutorialBaseball(){
		tutorialScript.showBaseballScreen();
	}

    public void resumeTurn()
    {
		// During the tutorial the button is not re-enabled here; step 2 opens the kick screen
		// instead.
		if (!PreferenceManager.getGameTutorialShowin())
        {
			if(GPC.TUTORIAL_STEP_NUMBER == 2){
				tutorialScript.showKickScreen();
			}
            return;
        }
        if (!GPC.isGameOver)
        {
            isSpinning = false;
            btnSpin.collider.enabled = true;
        }
    }
	public void setValues(GPC.User userKilled)
	{
		if (!PreferenceManager.getGameTutorialShowin()) {
			GAEventLogger.AppendAndLogEvent (ref GAEventLogger.GameplayTutorialFlow, "TutorialCompleteCallSent");
		}
		// The player wins when the killed user is anyone other than Local.
		bool winPlayer = (userKilled != GPC.User.Local);
		int mission_type= 0;
		int enemy_defeat = 0;
		int isWin = winPlayer ? 1 : 0;
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "CallSent","EquipWeaponsDialogue");
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "CallSent");
		ServerCallHandler.SyncMissionComplete(this, 10f, HealthManager.HealthValue, StaminaManager.StaminaValue,
		                                      mission_type, isWin , enemy_defeat, 0, Constants.Opponent_Gang_ID, winPlayer, (ServerConstants.ResponceStatusCodes code, string message) => {
			// On success the loading screen closes and the result screen opens; any other status
			// shows an error screen whose retry calls setValues again with the same user.
			switch(code){
				case ServerConstants.ResponceStatusCodes.Success:
				ServerCallHandler.PrintMessageInLog ("MC Success: "+ message);
				GM_UILoadingScreenController.HideLoadingScreen();

				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.GameplayTutorialFlow, "TutorialCompleteCallReceiveSuccess");
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "CallReciveSuccess");
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "CallReciveSuccess","EquipWeaponsDialogue");
				failComplete.showFailComplete(userKilled);
				break;
				default:
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "CallReceiveFail");
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "CallReceiveFail","EquipWeaponsDialogue");
				ServerCallHandler.PrintMessageInLog ("Network error: "+ message);
				GM_UIErrorScreenController.ShowErrorScreen(message,shouldShowCancel:false,retryFunction: ()=> {
					setValues(userKilled);
				});

				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.GameplayTutorialFlow, "CallReceiveFail");
				break;
			}
		});
	}

    public void updateStats()
    {
        // Points the top bar and GM_UIConstants providers at this game's health, stamina, coin and
        // XP sources.
        GM_UITopBarController.getHealthPercentage = () =>
          {
              return HealthManager.HealthPercentage;
          };
        GM_UITopBarController.getStaminaPercentage = () =>
        {
            return StaminaManager.StaminaPercentage;
        };
        GM_UIConstants.setUserCash = (obj) =>
        {
            Constants.setPlayerCoins(obj);
        };
        GM_UIConstants.getUserCash = () =>
        {
            return Constants.getPlayerCoins();
        };
        GM_UIConstants.getUserLevelInfo = () =>
        {
            GM_UIConstants.UserLevelInfo userLevelInfo = new GM_UIConstants.UserLevelInfo();
            // getXP_LEVEL returns the level and fills in the current, max and min XP through out
            // parameters.
            userLevelInfo.USER_LEVEL = PreferenceManager.getXP_LEVEL(out userLevelInfo.USER_LEVEL_CURRENT_XP, out userLevelInfo.USER_LEVEL_MAX_XP, out userLevelInfo.USER_LEVEL_MIN_XP);
            return userLevelInfo;
        };
    }

	/// <summary>
	/// Re-enables spinning for the tutorial, which resumeTurn skips while the tutorial runs.
	/// </summary>
	public void tutorialSpinEnable(){
		isSpinning = false;
		btnSpin.collider.enabled = true;
	}
}
