/*
 * Keeps per-type lists of slot items, filled in the Inspector, and a static Instance that lasts
 * across scene loads. getItem works out an id's type from the text it contains, then searches only
 * that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ItemManager : MonoBehaviour
{
	public List<SlotItemDO> attack;
	public List<SlotItemDO> defense;
	public List<SlotItemDO> health;
	public List<SlotItemDO> energy;
	public List<SlotItemDO> coin;

	public static ItemManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
		// Keeps this object across scene loads, so Instance stays set after a scene change.
		DontDestroyOnLoad(this);
	}

	public List<SlotItemDO> getTypeList(GPC.ItemType itemType)
	{
		switch (itemType)
		{
			case GPC.ItemType.attack:
				return attack;
			case GPC.ItemType.defense:
				return defense;
			case GPC.ItemType.health:
				return health;
			case GPC.ItemType.energy:
				return energy;
			case GPC.ItemType.coin:
				return coin;
			default:
				return null;
		}
	}

	public SlotItemDO getItem(string id)
	{
		GPC.ItemType type = getItemType(id);
		switch (type)
		{
			case GPC.ItemType.attack:
				// Find returns null when no item in the list has an equal itemId.
				return attack.Find(i => i.itemId.Equals(id));
			case GPC.ItemType.defense:
				return defense.Find(i => i.itemId.Equals(id));
			case GPC.ItemType.health:
				return health.Find(i => i.itemId.Equals(id));
			case GPC.ItemType.energy:
				return energy.Find(i => i.itemId.Equals(id));
			case GPC.ItemType.coin:
				return coin.Find(i => i.itemId.Equals(id));
			default:
				return null;
		}
	}

	private GPC.ItemType getItemType(string id)
	{
		// Checks run in the order attack, defense, health, energy, coin, so an id holding several
		// type names gets the first match; "energy_2" resolves to energy.
		if (id.Contains(GPC.ItemType.attack.ToString()))
			return GPC.ItemType.attack;
		else if (id.Contains(GPC.ItemType.defense.ToString()))
			return GPC.ItemType.defense;
		else if (id.Contains(GPC.ItemType.health.ToString()))
			return GPC.ItemType.health;
		else if (id.Contains(GPC.ItemType.energy.ToString()))
			return GPC.ItemType.energy;
		else if (id.Contains(GPC.ItemType.coin.ToString()))
			return GPC.ItemType.coin;
		return GPC.ItemType.none;
	}
}
