/*
 * Runs the item store's purchase and equip flow. Clicking an unlocked item highlights the slots
 * that accept its type so it can be equipped. Clicking a locked item buys it through
 * ServerCallHandler.BuyWeapon when the player has enough coins, and otherwise opens the in-app
 * screen. The clicked item is kept in itemToUse until a slot is chosen, and then onSlotSelected
 * writes that item into the slot sprite and into Constants. Each step is logged to the
 * MainGameFlow analytics chain and reported to GangWarSlots_TutorialUI.
 */
using UnityEngine;
using GenericMenus;


public class GangWarSlotsStoreController : MonoBehaviour {

	const string MESSAGE_DEFAULT = "Select an item to Purchase or Equip";
	const string MESSAGE_PURCHASING = "Purchasing";
	const string MESSAGE_CHOOSE_SLOT = "Select a slot to place item";
	const string MESSAGE_ALREADY_EQIPPED = "Item already Equipped";

	[SerializeField] GangWarSlotsStoreItemsController itemsController;
	[SerializeField] TextMesh message;
	[SerializeField] tk2dSprite[] slotEquipment;
	SlotItemDO itemToUse;

	// Use this for initialization
	void Start () {
		// Server slot numbers are 1-based, so slot 1 maps to slotEquipment[0].
		foreach(slotsBo s in Constants.CachedServerData_Slots) {
			slotEquipment[s.slot - 1].SetSprite(s.Itemname);
		}
	}

	public void onItemClicked(SlotItemDO itemInfo) {
		bool isItemUnlocked = Constants.getIsItemUnLocked(itemInfo.itemId);
		int equipedSlot;
		bool isitemEquiped = Constants.getIsItemEquipped(itemInfo.itemId, out equipedSlot);
		// itemToUse is stored before any branch, so a later onSlotSelected places the most
		// recently clicked item.
		itemToUse = itemInfo;
		resetSlotAnimation();
		if(isItemUnlocked) {
			if(isitemEquiped) {
				message.text = MESSAGE_ALREADY_EQIPPED;
			}
			else {
				message.text = MESSAGE_CHOOSE_SLOT;
				playScaleAnimation(itemInfo.type);
				GangWarSlots_TutorialUI.ActionPerformed();
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Equip" + itemInfo.type.ToString() + "Item" + itemInfo.itemId);
			}
		}
		else {
			message.text = MESSAGE_PURCHASING;

			WeaponInfo itemServerData = Constants.GetItemInfo(itemInfo.itemId);
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Purchase" + itemInfo.type.ToString() + "Item"+itemInfo.itemId);
			// Coins are checked locally first; a server reply of StoreNotEnoughGold still leads to
			// the same in-app screen.
			if(Constants.getPlayerCoins() >= (int)itemServerData.buyingAmount) {
				ItemPurchaseServerCall(itemServerData, itemInfo);
			}
			else {
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "PurchaseFail");
				GM_UIRootController.ShowInAppScreen();
			}

		}
	}

	void ItemPurchaseServerCall(WeaponInfo itemServerData, SlotItemDO itemInfo) {
		GM_UILoadingScreenController.ShowLoadingScreen(MESSAGE_PURCHASING);
		if(GangWarSlots_TutorialUI.IsTutorialActive)
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "PurchaseAttackItemChainSaw");
		
		ServerCallHandler.BuyWeapon(this, (int)itemServerData.id, delegate (ServerConstants.ResponceStatusCodes code, string responce, int id){
			if(code == ServerConstants.ResponceStatusCodes.Success) {
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "PurchaseSuccess");
				ServerCallHandler.PrintMessageInLog("Purchase Success: " + responce);
				Constants.setIsItemUnLocked(itemServerData.name);
				message.text = MESSAGE_CHOOSE_SLOT;
				itemsController.UpdateItemUI();
				GangWarSlots_TutorialUI.ActionPerformed();
				playScaleAnimation(itemInfo.type);
				GameObject.FindObjectOfType<GangWarSlotsUIRoot>().SendMessage("UpdateCash");
			
			}
			else if(code == ServerConstants.ResponceStatusCodes.StoreNotEnoughGold) {
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "PurchaseFail");

				GM_UIRootController.ShowInAppScreen();
			}
			else {
				ServerCallHandler.PrintMessageInLog("Network error: " + responce);
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "PurchaseFail");

				// The error screen's callback retries the same purchase with the same arguments,
				// which shows the loading screen again.
				GM_UIErrorScreenController.ShowErrorScreen(responce, delegate(){
					ItemPurchaseServerCall(itemServerData, itemInfo);
				});
			}
			// This runs after every branch, so the loading screen shown at the start is hidden
			// whatever the result.
			GM_UILoadingScreenController.HideLoadingScreen();

		});
	}

	public void itemTypeChanged() {
		message.text = MESSAGE_DEFAULT;
		resetSlotAnimation();
	}

	void resetSlotAnimation() {
		for(int i = 0; i < slotEquipment.Length; i++) {
			slotEquipment[i].GetComponent<ScaleAnimation>().enabled = false;
			// Disabling the parent's collider as well as the pulse makes each slot unclickable
			// until playScaleAnimation re-enables it.
			slotEquipment[i].transform.parent.collider.enabled = false;
		}
	}

	void playScaleAnimation (GPC.ItemType t) {
		resetSlotAnimation();
		// Slots by array index and type are attack 0-3, health 4, energy 5-6 and defense 7; any
		// other type leaves every slot disabled.
		switch(t) {
		case GPC.ItemType.attack:
			for(int i = 0; i < 4; i++) {
				slotEquipment[i].GetComponent<ScaleAnimation>().enabled = true;
				slotEquipment[i].transform.parent.collider.enabled = true;
			}
			break;
		case GPC.ItemType.defense:
			slotEquipment[7].GetComponent<ScaleAnimation>().enabled = true;
			slotEquipment[7].transform.parent.collider.enabled = true;
			break;
		case GPC.ItemType.energy:
			for(int i = 5; i < 7; i++) {
				slotEquipment[i].GetComponent<ScaleAnimation>().enabled = true;
				slotEquipment[i].transform.parent.collider.enabled = true;
			}
			break;
		case GPC.ItemType.health:
			slotEquipment[4].GetComponent<ScaleAnimation>().enabled = true;
			slotEquipment[4].transform.parent.collider.enabled = true;
			break;
		}
	}


	public void onSlotSelected(int slot) {
		// slot is 1-based, so slot 3 updates slotEquipment[2]; itemTypeChanged then resets the
		// message and disables all slots.
		slotEquipment[slot-1].SetSprite(itemToUse.itemId);

		if(GangWarSlots_TutorialUI.IsTutorialActive)
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "SelectSlot");

		Constants.setIsItemEquipped(itemToUse.itemId, slot);
		itemTypeChanged();
		GangWarSlots_TutorialUI.ActionPerformed();
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "EquipSuccess");
	}
}
