/*
 * Drives one character card in the selection list. Start sets the lock overlay from the player's
 * level and shows either a buy button with the price or a select button labelled Selected or
 * Purchased, then fills in the health, punch and kick stats. Buying calls the server, marks the
 * item unlocked and then selects it. Selecting saves the equipped character on the server and
 * updates the cached selection. After either change, SendMessage runs Start again on every sibling
 * card so all cards redraw, and any failed call shows the error screen with a retry of the same
 * action.
 */
using UnityEngine;
using GenericMenus;

public class GangWarSlots_CharacterUIHandler : MonoBehaviour
{

    [SerializeField]
    string itemID;
    [SerializeField]
    int unlockLevel;

    [SerializeField]
    TextMesh health, punch, kick, price;

    [SerializeField]
    GameObject selectButton, buyButton;
    [SerializeField]
    GameObject lockOverlay;
    [SerializeField]
    TextMesh lockText;

    private WeaponInfo infoCache;

    private bool isSelected;

    /// <summary>
    /// Runs again from ResetAllCharacters, so it sets every element from current data in both
    /// branches rather than relying on the prefab's initial state.
    /// </summary>
    private void Start()
    {
        // The buttons below are set whether or not the card is locked; the overlay only covers
        // them.
        if (PreferenceManager.getXP_LEVEL() >= unlockLevel)
        {
            lockOverlay.SetActive(false);
        }
        else
        {
            lockOverlay.SetActive(true);
            lockText.text = "Unlocks at Level " + unlockLevel;
        }

        infoCache = Constants.GetItemInfo(itemID);
        // An item with count above 0 shows the select button; otherwise the buy button shows with
        // the price truncated to an int.
        if (infoCache.count > 0)
        {
            buyButton.SetActive(false);
            selectButton.SetActive(true);
            price.characterSize = 3;
            isSelected = Constants.SelectedCharacter.Equals(itemID);
            if (isSelected)
            {
                price.text = "Selected";
            }
            else
            {
                price.text = "Purchased";
            }
        }
        else
        {
            buyButton.SetActive(true);
            selectButton.SetActive(false);
            price.text = ((int)infoCache.buyingAmount).ToString();
        }
        setCharacterDetails();

    }

    /// <summary>
    /// Does nothing for the card that is already selected or for an item with count 0. On success
    /// it stores the numeric id in the cached gang data and the item name in SelectedCharacter,
    /// then redraws all cards so only this one reads Selected.
    /// </summary>
    void OnSelectPressed()
    {
        if (!isSelected && infoCache.count > 0)
        {
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipCharacterFlow, "Select" + itemID);
            GM_UILoadingScreenController.ShowLoadingScreen("Saving");
            ServerCallHandler.UpdateEquippedCharacter(this, (int)infoCache.id,
                (code, message) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        ServerCallHandler.PrintMessageInLog("Equip Success: " + message);
                        Constants.CachedServerData_GangBO.selectedchracterId = (int)infoCache.id;
                        Constants.SelectedCharacter = itemID;
                        ResetAllCharacters();
                        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipCharacterFlow, "Success");
                        break;
                    default:
                        ServerCallHandler.PrintMessageInLog("Network error: " + message);
                        GM_UIErrorScreenController.ShowErrorScreen(message,
                        () =>
                        {
                            OnSelectPressed();
                        });
                        break;
                }
                GM_UILoadingScreenController.HideLoadingScreen();
            });
        }
    }

    /// <summary>
    /// Checks coins locally first. When the check fails, or the server replies StoreNotEnoughGold,
    /// the in-app store opens instead. On success the item is unlocked, the cards are redrawn,
    /// OnSelectPressed equips it, and the root is asked to refresh the cash display.
    /// </summary>
    void OnBuyPressed()
    {
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipCharacterFlow, "Select" + itemID);
        if (Constants.getPlayerCoins() >= (int)infoCache.buyingAmount)
        {
            GM_UILoadingScreenController.ShowLoadingScreen("Purchasing");
            ServerCallHandler.BuyWeapon(this, (int)infoCache.id, (code, responce, id) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        ServerCallHandler.PrintMessageInLog("Character Purchase Success: " + responce);
                        Constants.setIsItemUnLocked(infoCache.name);
                        // Runs before OnSelectPressed, which tests infoCache.count; Start reloads
                        // infoCache from Constants.GetItemInfo.
                        ResetAllCharacters();
                        OnSelectPressed();
                        // SendMessage reaches the root's UpdateCash by name.
                        FindObjectOfType<GangWarSlotsUIRoot>().SendMessage("UpdateCash");
                        break;
                    case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:
                        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipCharacterFlow, "Fail");
                        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipCharacterFlow, "IAPStore");
                        GM_UIRootController.ShowInAppScreen();
                        GM_UILoadingScreenController.HideLoadingScreen();
                        break;
                    default:
                        ServerCallHandler.PrintMessageInLog("Network error: " + responce);
                        GM_UIErrorScreenController.ShowErrorScreen(responce,
                        () =>
                        {
                            OnBuyPressed();
                        });
                        GM_UILoadingScreenController.HideLoadingScreen();
                        break;
                }
            });

        }
        else
        {
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipCharacterFlow, "Fail");
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipCharacterFlow, "IAPStore");
            GM_UIRootController.ShowInAppScreen();
        }
    }

    /// <summary>
    /// Sends Start to every child of this card's parent, this card included. DontRequireReceiver
    /// stops children without a Start method from raising an error.
    /// </summary>
    void ResetAllCharacters()
    {
        Transform parent = transform.parent;
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).SendMessage("Start", SendMessageOptions.DontRequireReceiver);
        }
    }

    void setCharacterDetails()
    {
        health.text = GPC.getCharacterHealth(itemID).ToString();
        punch.text = GPC.getPunchValue(itemID).ToString();
        kick.text = GPC.getKickValue(itemID).ToString();
    }

}
