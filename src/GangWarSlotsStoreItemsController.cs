/*
 * Lists store items by type on a page of itemsUI tiles and handles paging and the type tabs. A
 * type tab sets currentSelectedType, starts the page at GetFirstNonPurchasedItem, refreshes the
 * tiles and highlights its tab sprite. The arrows move itemMin by one page. The all tab uses
 * allItems, which holds the four typed arrays joined together at Start.
 */
using UnityEngine;
using System.Collections;

public class GangWarSlotsStoreItemsController : MonoBehaviour {

	[SerializeField] GangWarSlotsStoreController storeHandler;

	[SerializeField] SlotItemDO[] attackItems;
	[SerializeField] SlotItemDO[] defenceItems;
	[SerializeField] SlotItemDO[] energyItems;
	[SerializeField] SlotItemDO[] healthItems;


	SlotItemDO[] allItems;
	GPC.ItemType currentSelectedType;
	[SerializeField] GangWarSlotsItemHandler[] itemsUI;
	[SerializeField] tk2dSprite[] typeSprites;
	int itemMin = 0;
	int countToShow = 3;
	void Start () {
		int total = attackItems.Length + defenceItems.Length + energyItems.Length + healthItems.Length;
		int j = 0;
		// allItems is filled in attack, health, energy, defence order, the same order as the tab
		// sprite indices 0 to 3.
		allItems = new SlotItemDO[total];
		
		for(int i = 0; i < attackItems.Length; i++)
		{
			allItems[j++] = attackItems[i];
		}
		for(int i = 0; i < healthItems.Length; i++)
		{
			allItems[j++] = healthItems[i];
		}

		for(int i = 0; i < energyItems.Length; i++)
		{
			allItems[j++] = energyItems[i];
		}
		for(int i = 0; i < defenceItems.Length; i++)
		{
			allItems[j++] = defenceItems[i];
		}
		// Page size equals the number of tiles, so the default of 3 is overwritten here.
		countToShow = itemsUI.Length;
		if(GangWarSlots_TutorialUI.IsTutorialActive) {
			currentSelectedType = GPC.ItemType.attack;
			// During the tutorial the attack list opens at index 3 instead of at the first
			// unpurchased item.
			itemMin  = 3;
			UpdateItemUI();
			StartCoroutine(resetAllSpritesAndSelectNew(0));
		}
		else {
			onItemTypeAttackSelected();
		}

	}

	
	void onLeftArrowPressed() {
		itemMin -= countToShow;
		if(itemMin < 0) 
			itemMin = 0;

		UpdateItemUI();
	}

	void onRightArrowPressed() {
		// The page advances only if the next page would start inside the list: with 7 items and 3
		// tiles, itemMin goes 0, 3, 6 and then stays at 6.
		if(itemMin + countToShow < getSelectedTypeCount())
			itemMin += countToShow;

		UpdateItemUI();
	}

	int getSelectedTypeCount() {
		switch(currentSelectedType) {
		case GPC.ItemType.attack:
			return attackItems.Length;
		case GPC.ItemType.defense:
			return defenceItems.Length;
		case GPC.ItemType.energy:
			return energyItems.Length;
		case GPC.ItemType.health:
			return  healthItems.Length;
		}
		return allItems.Length;
	}

	int GetFirstNonPurchasedItem() {
		SlotItemDO[] itemArray;
		if(currentSelectedType == GPC.ItemType.attack) {
			itemArray = attackItems;
		}
		else if (currentSelectedType == GPC.ItemType.defense) {
			itemArray = defenceItems;
		}
		else if(currentSelectedType == GPC.ItemType.energy) {
			itemArray = energyItems;
		}
		else if(currentSelectedType == GPC.ItemType.health) {
			itemArray = healthItems;
		}
		else
			itemArray = allItems;

		// Scanning starts at index 1 and returns the index just before the first item with a count
		// of 0 or below, so counts 1,1,0 give 1. If every later item is owned, or the list has one
		// item, the start is 0.
		for(int i = 1; i < itemArray.Length; i++) {
			if(Constants.GetItemInfo(itemArray[i].itemId).count <= 0) {
				return i - 1;
			}
		}
		return 0;

	}
	public void UpdateItemUI() {
		SlotItemDO[] itemArray;
		if(currentSelectedType == GPC.ItemType.attack) {
			itemArray = attackItems;
		}
		else if (currentSelectedType == GPC.ItemType.defense) {
			itemArray = defenceItems;
		}
		else if(currentSelectedType == GPC.ItemType.energy) {
			itemArray = energyItems;
		}
		else if(currentSelectedType == GPC.ItemType.health) {
			itemArray = healthItems;
		}
		else
			itemArray = allItems;

		for(int i = 0; i < countToShow; i++) {
			int index = itemMin + i;
			// Tiles past the end of the list are hidden, so the last page may show fewer items.
			if(index < itemArray.Length) {
				itemsUI[i].gameObject.SetActive(true);
				itemsUI[i].SetupItem(itemArray[index]);
			}
			else {
				itemsUI[i].gameObject.SetActive(false);
			}
		}
	}

	void onItemTypeAttackSelected() {
		currentSelectedType = GPC.ItemType.attack;
		itemMin = GetFirstNonPurchasedItem();
		UpdateItemUI();
		StartCoroutine(resetAllSpritesAndSelectNew(0));
	}

	void onItemTypeDefenceSelected() {
		currentSelectedType = GPC.ItemType.defense;
		itemMin = GetFirstNonPurchasedItem();
		UpdateItemUI();
		StartCoroutine(resetAllSpritesAndSelectNew(3));
	}

	void onItemTypeEnergySelected() {
		currentSelectedType = GPC.ItemType.energy;
		itemMin = GetFirstNonPurchasedItem();
		UpdateItemUI();
		StartCoroutine(resetAllSpritesAndSelectNew(2));
	}

	void onItemTypeHealthSelected() {
		currentSelectedType = GPC.ItemType.health;
		itemMin = GetFirstNonPurchasedItem();
		UpdateItemUI();
		StartCoroutine(resetAllSpritesAndSelectNew(1));
	}

	void onItemTypeAllSelected() {
		currentSelectedType = GPC.ItemType.none;
		itemMin = GetFirstNonPurchasedItem();
		UpdateItemUI();
		StartCoroutine(resetAllSpritesAndSelectNew(4));
	}

	IEnumerator resetAllSpritesAndSelectNew(int selected) {

		for(int i = 0; i < typeSprites.Length; i++) {
			typeSprites[i].SetSprite(typeSprites[i].GetComponent<tk2dButton>().buttonUpSprite);
		}
		storeHandler.itemTypeChanged();
		
		// Every tab shows its up sprite first, and the chosen tab switches to its down sprite 0.1
		// seconds later; storeHandler.itemTypeChanged clears any slot highlight.
		yield return new WaitForSeconds(0.1f);
		typeSprites[selected].SetSprite(typeSprites[selected].GetComponent<tk2dButton>().buttonDownSprite);
	}

}
