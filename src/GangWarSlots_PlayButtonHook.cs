/*
 * Clears the opponent and the fighters-list flag for a normal game. It logs the tap only once the
 * character screen has shown, then forwards to onButtonPressed on the same object.
 */
using UnityEngine;

public class GangWarSlots_PlayButtonHook : MonoBehaviour
{

    void onButtonPressedHook()
    {
        Constants.Opponent_Gang_ID = -1;
        GangWarSlotsUIRoot.IsUsingFightersList = false;
        if(FindObjectOfType<GangWarSlotsUIRoot>().HasShownCharacterScreen)
        {
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "PlayButton");
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SlotScreen");
        }
        gameObject.SendMessage("onButtonPressed");
    }
}
