/*
 * Drives the main menu scene of the gang-war slots game. On start it points the generic top bar
 * and the cash and level hooks at the game's managers, starts the leaderboard request, and uses
 * the cached win count to choose the tutorial path. Screen requests go through BringScreenInView.
 * It shows the character screen before the store opens. Before gameplay it saves the slots, checks
 * stamina and health, and makes a mission-start server call. The PvP fighters list, leaderboard
 * and news each load once from the server, keep a flag once loaded, and offer a retry through the
 * error screen when a request fails. After a fight started from the fighters list, the static
 * IsUsingFightersList and Constants.isComingFromGameplay reopen the leaderboard and then that
 * list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GenericMenus;

public class GangWarSlotsUIRoot : GM_UIRootController
{

    /// <summary>
    /// Static, so it keeps its value when the scene loads again after a fight. It is set true when
    /// the PvP list opens, and cleared when that list is closed with back or when the play button
    /// hook starts a normal game.
    /// </summary>
    public static bool IsUsingFightersList = false;
    #region Variables

    /// <summary>
    /// Set true only in ShowCharacterScreen and never reset here. Until then a STORE request shows
    /// the character screen instead of the store.
    /// </summary>
    private bool hasShownCharacterScreen;
    [SerializeField]
    AnimateTweenUsingPositionArray logo;
    [SerializeField]
    AnimateTweenUsingPositionArray characterScreen;
    [SerializeField]
    GangWarSlotsPVPScreen pvpScreen;
    [SerializeField]
    GangWarSlots_RegisterScreenHandler registerScreen;
    [SerializeField]
    LeaderboardViewHandler leaderboard;
    [SerializeField]
    NewsViewHandler newsScreen;
    [SerializeField]
    GameObject invisibleScreenBlocker;
    [SerializeField]
    LightAnimScript topBarLights;
    [SerializeField]
    GameObject fightOnlineButton;
    [SerializeField]
    GangWarSlots_TutorialUI tutorialScreen;
    [SerializeField]
    GM_UIHealthSuggestionScreenController healthRefillSuggestion;

    #endregion Variables

    #region Properties


    public bool HasShownCharacterScreen
    {
        get { return hasShownCharacterScreen; }
    }

    #endregion Properties

    #region Base implementation

    public override void Start()
    {

        // Shows the character screen after 2 seconds unless a press has already shown it, since
        // ShowCharacterScreen returns early on a second call.
        Invoke("ShowCharacterScreen", 2);

        GM_UITopBarController.getHealthPercentage = () => { return HealthManager.HealthPercentage; };
        GM_UITopBarController.getStaminaPercentage = () => { return StaminaManager.StaminaPercentage; };
        GM_UIConstants.setUserCash = (obj) => { Constants.setPlayerCoins(obj); };
        GM_UIConstants.getUserCash = () => { return Constants.getPlayerCoins(); };
        GM_UIConstants.getUserLevelInfo = () =>
        {
            GM_UIConstants.UserLevelInfo returnValue = new GM_UIConstants.UserLevelInfo();
            // getXP_LEVEL returns the level and writes the current, max and min XP for that level
            // straight into the result's fields through out parameters.
            returnValue.USER_LEVEL = PreferenceManager.getXP_LEVEL(out returnValue.USER_LEVEL_CURRENT_XP, out returnValue.USER_LEVEL_MAX_XP, out returnValue.USER_LEVEL_MIN_XP);
            return returnValue;
        };
        base.Start();
        // Requested at start. OnLeaderboardPressed shows a loading screen only while
        // leaderboardStatus is still 0.
        LoadLeaderboard();

        Debug.Log("Player Wins : " + Constants.CachedServerData_GangBO.warwons);

        if (Constants.getPlayerXp() > 4)
            PreferenceManager.setIsPromoShown();

        // Game tutorial not finished yet. A player with no wars won has the Fight Online button
        // hidden. A player with at least one win has both tutorial flags saved as shown, and
        // is2ndWin is also set at two or more wins.
        if (!PreferenceManager.getGameTutorialShowin())
        {
            if (Constants.CachedServerData_GangBO.warwons < 1)
            {
                fightOnlineButton.SetActive(false);

                GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "Welcome", "SplashScreen");
            }
            else
            {
                PreferenceManager.setStoreTutorialShown();
                PreferenceManager.setGameTutorialShown();

            }
            if (Constants.CachedServerData_GangBO.warwons >= 2)
            {
                PreferenceManager.is2ndWin = true;
            }
        }
        else if (!PreferenceManager.getStoreTutorialShown())
        {

            // Game tutorial done but store tutorial not: the overlay is activated and given this
            // root.
            tutorialScreen.gameObject.SetActive(true);
            tutorialScreen.Show(this);
            print("Show store tutorial");
        }

        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "MainScreen", "SplashScreen");
        GAEventLogger.AppendEvent(ref GAEventLogger.EquipCharacterFlow, "MainScreen");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "MainScreen");
    }
    public override void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled or destroyed root receives no
        // cash events.
        ServerCallHandler.cashValuesChanged += UpdateCash;
        InAppHandler.CashPurchased += UpdateCashInapp;
        base.OnEnable();
    }

    public override void OnDisable()
    {
        ServerCallHandler.cashValuesChanged -= UpdateCash;
        InAppHandler.CashPurchased -= UpdateCashInapp;
        base.OnDisable();
    }

    /// <summary>
    /// Adapts the purchase event's int argument to the parameterless UpdateCash; the amount itself
    /// is not used.
    /// </summary>
    private void UpdateCashInapp(int val)
    {
        UpdateCash();
    }
    #endregion Base implementation
    
    #region Button Implementation
    /// <summary>
    /// Activates the character screen and moves it and the logo to position 0, at most once. Later
    /// calls, including the delayed Invoke from Start, return at once.
    /// </summary>
    public void ShowCharacterScreen()
    {
        if (hasShownCharacterScreen)
        {
            return;
        }

        hasShownCharacterScreen = true;
        characterScreen.gameObject.SetActive(true);
        characterScreen.MoveToPostion(0);
        logo.MoveToPostion(0, true, 0);
    }

    /// <summary>
    /// Only STORE and GAMEPLAY get special handling here; every other screen goes straight to the
    /// base implementation.
    /// </summary>
    public override void BringScreenInView(GM_UIConstants.UI_Screens screen)
    {
        if (screen == GM_UIConstants.UI_Screens.STORE)
        {
            GangWarSlots_TutorialUI.ActionPerformed();
            // A player with no wins who has not finished the game tutorial skips the store and
            // goes toward a game. Otherwise the store opens only once the character screen has
            // been shown; before that, the press only shows that screen.
            if (Constants.CachedServerData_GangBO.warwons < 1 && !PreferenceManager.getGameTutorialShowin())
            {
                GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "PlayButton", "SplashScreen");
                CheckAndLoadGameplay();
            }
            else if (hasShownCharacterScreen)
            {
                AdManager.ShowPHContent("store_open");

                base.BringScreenInView(screen);
            }
            else
            {
                ShowCharacterScreen();
            }
        }
        else if (screen == GM_UIConstants.UI_Screens.GAMEPLAY)
        {
            // Equipped slots are saved before any game. Only on success does CheckAndLoadGameplay
            // run, and a failure's retry calls this method again with GAMEPLAY, which repeats the
            // save. The loading screen shown here carries into CheckAndLoadGameplay, whose
            // branches hide it or hand it to GameStartServerCall.
            GM_UILoadingScreenController.ShowLoadingScreen();
            ServerCallHandler.UpdateEquippedSlots(this, Constants.CachedServerData_Slots,
                (code, message) =>
                {
                    switch (code)
                    {
                        case ServerConstants.ResponceStatusCodes.Success:
                            ServerCallHandler.PrintMessageInLog("Equip Success: " + message);
                            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SaveSlotDone");
                            CheckAndLoadGameplay();
                            break;
                        default:
                            ServerCallHandler.PrintMessageInLog("Network error: " + message);
                            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
                            GM_UIErrorScreenController.ShowErrorScreen(message,
                            () =>
                            {
                                BringScreenInView(screen);
                            });
                            break;
                    }
                });
        }
        else
        {
            base.BringScreenInView(screen);
        }

    }

    /// <summary>
    /// Decides from local values whether a game may start. Stamina below 0.1 opens the energy
    /// refill, and health at or below 0.03 opens the health refill. Health above 0.03 but below 0.5
    /// offers a refill suggestion whose confirm action also starts the game, and 0.5 or more starts
    /// at once. Example: stamina 0.4 with health 0.3 shows the suggestion.
    /// </summary>
    void CheckAndLoadGameplay()
    {
        if (StaminaManager.StaminaPercentage >= 0.1f)
        {
            if (HealthManager.HealthPercentage > 0.03f)
            {
                if (HealthManager.HealthPercentage >= 0.5f)
                {
                    GameStartServerCall();
                }
                else
                {
                    healthRefillSuggestion.Show(() =>
                        {
                            // Runs the back action before the start call; the handler pushed just
                            // below hides the suggestion.
                            OnBackPressed();

                            GameStartServerCall();
                        });
                    PushBackButtonEventForScreen(() =>
                        {
                            healthRefillSuggestion.Hide();
                        });
                    GM_UILoadingScreenController.HideLoadingScreen();
                }
            }
            else
            {
                ShowHealthRefillScreen();
                GM_UILoadingScreenController.HideLoadingScreen();
            }
        }
        else
        {
            ShowEnergyRefillScreen();
            GM_UILoadingScreenController.HideLoadingScreen();
        }
    }

    /// <summary>
    /// Asks the server to start a mission against Constants.Opponent_Gang_ID with the current
    /// health and stamina values. Server refusals for stamina or health open the matching refill
    /// screen. Other errors retry through CheckAndLoadGameplay, so the local checks run again.
    /// </summary>
    void GameStartServerCall()
    {
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "LoadingStart", "SplashScreen");
        // These tutorial events are logged only when the weapon-equip tutorial flow already
        // contains SelectSlot.
        if (GAEventLogger.EquipWeaponTutorialFlow.Contains("SelectSlot"))
        {
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "SaveSlotDone");
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "Callsent");
        }
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "CallSent", "SplashScreen");
        GM_UILoadingScreenController.ShowLoadingScreen();
        ServerCallHandler.SyncMissionStart(this, 10, HealthManager.HealthValue, StaminaManager.StaminaValue,
            Constants.Opponent_Gang_ID, (code, message, opData) =>
            {
                GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "CallReceive", "SplashScreen");
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        ServerCallHandler.PrintMessageInLog("Start Success: " + message);
                        Constants.Opponent_Data = opData;
                        // Input stays blocked from here until the stamina animation switches to
                        // gameplay.
                        invisibleScreenBlocker.SetActive(true);
                        StartCoroutine(lightsBlink());
                        topBar.AnimateStamina(() =>
                        {
                            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "LoadingEnd", "SplashScreen");
                            // Calls base so the request skips this class's override, which would
                            // save the slots and start the mission a second time.
                            base.BringScreenInView(GM_UIConstants.UI_Screens.GAMEPLAY);
                        });

                        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "Success", "SplashScreen");
                        if (GAEventLogger.EquipWeaponTutorialFlow.Contains("Callsent"))
                        {
                            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "CallReceiveSuccess");
                        }
                        break;
                    case ServerConstants.ResponceStatusCodes.NotEnoughStamina:
                        ShowEnergyRefillScreen();
                        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "NotEnoughStamina", "SplashScreen");
                        break;
                    case ServerConstants.ResponceStatusCodes.NotEnoughHealth:
                        ShowHealthRefillScreen();
                        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "NotEnoughHealth", "SplashScreen");
                        break;
                    default:
                        ServerCallHandler.PrintMessageInLog("Network error: " + message);
                        GM_UIErrorScreenController.ShowErrorScreen(message,
                        () =>
                        {
                            CheckAndLoadGameplay();
                        });
                        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.RegistrationFlow, "Fail", "SplashScreen");
                        break;
                }
                // Hidden after every reply, whatever the status code.
                GM_UILoadingScreenController.HideLoadingScreen();
            });
    }

    /// <summary>
    /// Stops the current top-bar light animation, waits 0.2 seconds, then plays the blink animation
    /// with an argument of 3.
    /// </summary>
    IEnumerator lightsBlink()
    {
        topBarLights.stopCurrentAnim();
        yield return new WaitForSeconds(0.2f);
        topBarLights.playAnimation(LightAnimScript.AnimationType.Blink, 3);

    }


    /// <summary>
    /// Reports a finished mission with fixed values. On success it loads LoadingScene with MainMenu
    /// as the target, and an error retries this same call.
    /// </summary>
    void missionCompleteTest()
    {
        ServerCallHandler.SyncMissionComplete(this, 10, HealthManager.HealthValue, StaminaManager.StaminaValue,
            0, 10, 10, 0, Constants.Opponent_Gang_ID, true, (code, message) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        ServerCallHandler.PrintMessageInLog("MC Success: " + message);
                        SwitchScreenScript.Target = "MainMenu";
                        Application.LoadLevel("LoadingScene");
                        break;
                    default:
                        ServerCallHandler.PrintMessageInLog("Network error: " + message);
                        GM_UIErrorScreenController.ShowErrorScreen(message,
                        () =>
                        {
                            missionCompleteTest();
                        });
                        break;
                }
            });
    }

    /// <summary>
    /// Logs FightOnline, then runs the shared flow in the bool overload. Retries call that overload
    /// directly, so they do not log this event again.
    /// </summary>
    private void OnPvpScreenButtonPressed()
    {
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "FightOnline");
        OnPvpScreenButtonPressed(true);
    }

    /// <summary>
    /// Set after the first successful fighters-list reply. Later presses call pvpScreen.Show with
    /// no data instead of fetching again.
    /// </summary>
    bool fightersListLoaded = false;
    private void OnPvpScreenButtonPressed(bool noEvent)
    {
        ShowCharacterScreen();

        // Only ispvpactive equal to 1 opens the fighters list. Any other value shows the register
        // screen, and its completion action re-enters this method.
        if (Constants.CachedServerData_GangBO.ispvpactive == 1)
        {
            IsUsingFightersList = true;
            if (fightersListLoaded)
            {
                pvpScreen.gameObject.SetActive(true);
                GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "FightOnlineScreen");
                pvpScreen.Show();
                PushBackButtonEventForScreen(() =>
                {
                    pvpScreen.Hide();
                    IsUsingFightersList = false;
                });
            }
            else
            {
                GM_UILoadingScreenController.ShowLoadingScreen();
                ServerCallHandler.GetFightersList(this,
                    (code, message, list, t_Users) =>
                    {
                        switch (code)
                        {
                            case ServerConstants.ResponceStatusCodes.Success:
                                ServerCallHandler.PrintMessageInLog("Fighters list Success: " + message);
                                pvpScreen.gameObject.SetActive(true);
                                GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "FightOnlineScreen");
                                pvpScreen.Show(list, t_Users);
                                PushBackButtonEventForScreen(() =>
                                {
                                    pvpScreen.Hide();
                                    IsUsingFightersList = false;
                                });
                                fightersListLoaded = true;
                                break;
                            default:
                                ServerCallHandler.PrintMessageInLog("Network error: " + message);
                                GM_UIErrorScreenController.ShowErrorScreen(message,
                                () =>
                                {
                                    OnPvpScreenButtonPressed(true);
                                });
                                break;
                        }
                        GM_UILoadingScreenController.HideLoadingScreen();
                    });
            }
        }
        else
        {
            registerScreen.Show(() =>
                {
                    OnPvpScreenButtonPressed(true);
                });
            PushBackButtonEventForScreen(() =>
            {
                registerScreen.Hide();
            });
        }
    }
    #endregion Button Implementation

    #region Leaderboard Manager
    /// <summary>
    /// 0 while the request is pending, 1 after success, -1 after failure.
    /// </summary>
    int leaderboardStatus;
    /// <summary>
    /// Set when the player opened the leaderboard while it was loading, so the reply hides the
    /// loading screen.
    /// </summary>
    bool isShowingConnectingForLeaderboard;
    /// <summary>
    /// Starts the leaderboard request and records its outcome in leaderboardStatus; if the player
    /// opened the board in the meantime, the reply also hides that loading screen. When returning
    /// from gameplay after the store tutorial, an interstitial ad is shown, and if the fight came
    /// from the fighters list the leaderboard is opened first.
    /// </summary>
    private void LoadLeaderboard()
    {
        leaderboardStatus = 0;
        ServerCallHandler.LoadLeaderboard(this, 3,
            (code, message, leaderBoard, news) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        ServerCallHandler.PrintMessageInLog("Leaderboard Success: " + message);

                        leaderboardStatus = 1;
                        LoadValuesFromLeaderboard(leaderBoard, news);
                        if (isShowingConnectingForLeaderboard)
                        {
                            isShowingConnectingForLeaderboard = false;
                            GM_UILoadingScreenController.HideLoadingScreen();
                        }
                        break;
                    default:
                        ServerCallHandler.PrintMessageInLog("Network error: " + message);
                        leaderboardStatus = -1;                        
                        if (isShowingConnectingForLeaderboard)
                        {
                            isShowingConnectingForLeaderboard = false;
                            GM_UILoadingScreenController.HideLoadingScreen();
                        }
                        break;
                }
            });

        if (Constants.isComingFromGameplay && PreferenceManager.getStoreTutorialShown())
        {
            if(IsUsingFightersList)
            {
                OnLeaderboardPressed();
            }
            AdManager.ShowAdmonInterstitial();
        }
    }

    public void LoadValuesFromLeaderboard(LeaderBoard board, List<LeaderBoardNewsBo> news)
    {
        leaderboard.GetComponent<LeaderboardViewHandler>().
            SetupLeaderboard(board, board.MonthlyRemainingSeconds, board.MonthlyRewardLeaderBoard, 3, news);
    }

    /// <summary>
    /// Shows the leaderboard whatever the load state. While pending, a loading screen shows that
    /// the reply will hide; after failure it switches to the monthly view. shouldOpenPVP is
    /// captured before isComingFromGameplay is cleared, so the back action reopens the PvP list
    /// only when returning from a fight started from that list.
    /// </summary>
    private void OnLeaderboardPressed()
    {
        leaderboard.Show();
        bool shouldOpenPVP = Constants.isComingFromGameplay && IsUsingFightersList;
        Constants.isComingFromGameplay = false;

        PushBackButtonEventForScreen(() =>
        {
            leaderboard.Hide();
            if(shouldOpenPVP)
            {
                OnPvpScreenButtonPressed();
            }
        });

        if (leaderboardStatus == 0)
        {
            GM_UILoadingScreenController.ShowLoadingScreen("Loading");
            isShowingConnectingForLeaderboard = true;
        }
        else if (leaderboardStatus < 0)
        {
            leaderboard.GetComponent<LeaderboardViewHandler>().OnMonthlyPressed();
        }
        AdManager.ShowPHContent("gangwars_leaderboard_promo");

    }
    #endregion Leaderboard Manager

    #region News Handler
    bool isNewsLoaded = false;
    /// <summary>
    /// Fetches news from the server the first time and shows the already loaded screen after that.
    /// A failure offers a retry that calls this method again.
    /// </summary>
    public void OnNewsPressed()
    {
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "News");
        if (isNewsLoaded)
        {
            newsScreen.Show();
            PushBackButtonEventForScreen(() =>
            {
                newsScreen.Hide();
            });
        }
        else
        {
            GM_UILoadingScreenController.ShowLoadingScreen();
            ServerCallHandler.GetNewsList(this, 0, (code, message, list) =>
                {
                    switch (code)
                    {
                        case ServerConstants.ResponceStatusCodes.Success:
                            ServerCallHandler.PrintMessageInLog("News list Success: " + message);
                            LoadAndShowNewsList(list);
                            break;
                        default:
                            ServerCallHandler.PrintMessageInLog("Network error: " + message);
                            GM_UIErrorScreenController.ShowErrorScreen(message,
                            () =>
                            {
                                OnNewsPressed();
                            });
                            break;
                    }
                    GM_UILoadingScreenController.HideLoadingScreen();
                });
        }
    }

    /// <summary>
    /// Merges the server news with the copy kept in preferences, keeps at most 50 items, saves them
    /// and shows them, then passes the highest new NewsId to DeleteNews.
    /// </summary>
    void LoadAndShowNewsList(List<NewsBO> list)
    {
        int maxId = -1;
        // Convert eventBefore to date
        if (list.Count > 0)
        {
            // maxId starts at the first item, so ids of any sign compare correctly; it stays -1
            // when the server list is empty.
            maxId = list[0].NewsId;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].NewsId > maxId)
                    maxId = list[i].NewsId;

                // The relative minutes become an absolute EventDate, so the saved copy can be
                // relabelled later. Example: 90 minutes gives now minus 1h 30m.
                System.TimeSpan timeBefore = System.TimeSpan.FromMinutes(list[i].EventBeforeMinutes);
                list[i].EventDate = System.DateTime.Now.Subtract(timeBefore);
            }
        }

        // Fetch news from local storage and add them to the list
        List<NewsBO> previousList = ServerConstants.GetValueFromJSON<List<NewsBO>>(PreferenceManager.GetNewsJSON());
        if (previousList.Count > 0)
        {
            for (int i = 0; i < previousList.Count; i++)
            {
                // A stored item whose id came back from the server is skipped, since the fresh
                // copy is already in the list. Each other stored item gets a relative label
                // rebuilt from EventDate and is appended after the server items.
                bool isMatched = false;
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].NewsId == previousList[i].NewsId)
                    {
                        isMatched = true;
                        break;
                    }
                }
                if (!isMatched)
                {
                    // Example ages: 1 day 3 hours gives "1D 3h ago", 2 hours 0 minutes gives "2h",
                    // 5 minutes gives "5m ago", and under a minute gives "just now".
                    System.TimeSpan age = System.DateTime.Now - previousList[i].EventDate;
                    if (age.Days > 0)
                    {
                        previousList[i].EventBefore = age.Days + "D";
                        if (age.Hours > 0)
                        {
                            previousList[i].EventBefore += " " + age.Hours + "h ago";
                        }
                    }
                    else if (age.Hours > 0)
                    {
                        previousList[i].EventBefore = age.Hours + "h";
                        if (age.Minutes > 0)
                        {
                            previousList[i].EventBefore += " " + age.Minutes + "m ago";
                        }
                    }
                    else
                        if (age.Minutes > 0)
                    {
                        previousList[i].EventBefore = age.Minutes + "m ago";
                    }
                    else
                    {
                        previousList[i].EventBefore = "just now";
                    }
                    list.Add(previousList[i]);
                }
            }
        }
        // Removing from the end drops appended stored items before any server item.
        while (list.Count > 50)
        {
            list.RemoveAt(list.Count - 1);
        }
        // Save news in local storage
        PreferenceManager.SetNewsJSON(ServerConstants.GetJSONFromObjectNoEncryption(list));
        isNewsLoaded = true;
        newsScreen.Show(list);
        PushBackButtonEventForScreen(() =>
        {
            newsScreen.Hide();
        });
        // Skipped when the server list was empty (maxId -1) or its highest id is 0 or less.
        if (maxId > 0)
        {
            ServerCallHandler.DeleteNews(this, maxId);
        }
    }

    #endregion News Handler

    /// <summary>
    /// On resume (pauseStatus false) the current health and stamina are sent to the server; pausing
    /// sends nothing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {            
            print("OnApplicationResume");
            ServerCallHandler.SyncEnergyHealthStamina(this, 10, HealthManager.HealthValue, StaminaManager.StaminaValue);
        }
    }
}
