/*
 * Sends the store a slot number parsed from this object's name.
 */
using UnityEngine;

public class GangWarSlotsEquipButtonHandler : MonoBehaviour {

	[SerializeField]GangWarSlotsStoreController store;

	void onSlotSelected() {
		store.onSlotSelected(int.Parse(this.gameObject.name));
	}

}
