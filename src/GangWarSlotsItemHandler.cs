/*
 * Fills one store item tile from a SlotItemDO plus the server record looked up by its item id. The
 * tile shows the sprite, the first usage value, a type label, and either the price or a purchased
 * state.
 */
using UnityEngine;

public class GangWarSlotsItemHandler : MonoBehaviour {
	[SerializeField] GangWarSlotsStoreController storeHandler;
	[SerializeField] tk2dSprite item;
	[SerializeField] TextMesh cost;
	[SerializeField] TextMesh pay3Val;
	[SerializeField] TextMesh pay4Val;
	[SerializeField] TextMesh pay5Val;
	GPC.ItemType type;
	bool isPurchased = false;
	SlotItemDO cachedSelf;


	public void SetupItem(SlotItemDO itemInfo) {
		WeaponInfo itemServerData = Constants.GetItemInfo(itemInfo.itemId);
		int price = (int)itemServerData.buyingAmount;

		// An item counts as purchased when its server count is above zero; purchased tiles are
		// tinted green instead of white.
		isPurchased = itemServerData.count > 0 ;
		cachedSelf = itemInfo;
		type = itemInfo.type;
		item.SetSprite(itemInfo.itemId);
		pay4Val.text = ((int)(itemInfo.usageValue[0])).ToString();
		pay5Val.text = getTypePostFix(type);
		if(isPurchased) {
			cost.text = "Purchased";
			this.GetComponent<tk2dSprite>().color = new Color(0.2745f,1f,0.471f);
		}
		else {
			cost.text = price.ToString() +" Coins";
			this.GetComponent<tk2dSprite>().color = Color.white;
		}
	}
	void onItemClicked(){
		storeHandler.onItemClicked(cachedSelf);
	}

	string getTypePostFix(GPC.ItemType t) {
		switch(t) {
		case GPC.ItemType.attack: 
			return "Attack";
		case GPC.ItemType.defense:
			return "Def";
		case GPC.ItemType.energy:
			return "Energy";
		case GPC.ItemType.health:
			return "Health";
		}
		// Types outside the four cases fall back to Attack.
		return "Attack";
	}
	
}
