/*
 * Fills one row of the fighters list with an icon, name and level. On attack it stores that row's
 * gang id and icon name as the opponent, then opens the store screen through the root.
 */
using UnityEngine;
using GenericMenus;

public class GangWarSlots_ParticipantUI : MonoBehaviour
{
    [SerializeField]
    GM_UIRootController root;
    [SerializeField]
    TextMesh name, level;
    [SerializeField]
    tk2dSprite icon;

    int gangID;
    /// <summary>
    /// Used as the opponent character if Setup has not run.
    /// </summary>
    string characterName = "Character_01";

    public void Setup(string iconName, string nm, int lvl, int gID)
    {
        icon.SetSprite(iconName);
        name.text = nm;
        level.text = lvl.ToString();
        gangID = gID;
        characterName = iconName;
    }

    public void onAttackPressed()
    {
        Constants.Opponent_Gang_ID = gangID;
        Constants.Opponent_Selected_Character = characterName;
        root.BringScreenInView(GM_UIConstants.UI_Screens.STORE);
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "AttackButton");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SlotScreen");
    }
}
