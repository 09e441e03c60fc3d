/*
 * Keeps one object alive across scene loads that turns Escape or Space into a back action. When it
 * wakes, it also requests an AdMob interstitial and shows the "game_launch" content. Back presses
 * are ignored until PreferenceManager.getGameTutorialShowin returns true. In the SlotsGameplay
 * scene, a back press closes the in-app screen if GPC.inAppShowing is set. Otherwise it routes to
 * the main menu through LoadingScene. In any other scene it goes to
 * GM_UIRootController.OnBackPressed.
 */
using UnityEngine;

public class GameState : MonoBehaviour
{
    SlotsGameplayScript gameplay;
    void Awake()
    {
        // Without this the component would be destroyed on the next scene load, and back keys
        // would stop working after the first scene change.
        DontDestroyOnLoad(this);
        AdManager.RequestAdMobInterstitial();
        AdManager.ShowPHContent("game_launch");
    }
    // Update is called once per frame
    void Update()
    {
        if (!PreferenceManager.getGameTutorialShowin())
        {
            return;
        }
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Space))
        {
            if (Application.loadedLevelName.Equals("SlotsGameplay"))
            {
                if (!GPC.inAppShowing)
                {
                    // Target must be assigned before LoadingScene loads, because
                    // SwitchScreenScript.Start reads it to pick the scene it loads asynchronously.
                    SwitchScreenScript.Target = "MainMenu";
                    Application.LoadLevel("LoadingScene");
                }
                else
                {
                    findGameplay();
                    if (gameplay != null)
                    {
                        // The flag is cleared before hiding, so the next back press leaves the
                        // scene instead of trying to close the screen again.
                        GPC.inAppShowing = false;
                        gameplay.inAppScreen.Hide();
                    }
                }

            }
            else
            {
                GenericMenus.GM_UIRootController.OnBackPressed();
            }
        }
    }

    void findGameplay()
    {
        // Unity's overloaded null check treats a destroyed component as null, so the lookup runs
        // again after the gameplay scene is reloaded.
        if (gameplay == null)
        {
            gameplay = GameObject.FindGameObjectWithTag(GPC.T_GAMEPLAY).GetComponent<SlotsGameplayScript>();
        }
    }
}
