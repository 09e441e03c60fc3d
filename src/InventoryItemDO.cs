/*
 * Holds one damage value set at construction and exposes it read-only through Damage.
 */
using UnityEngine;


public class InventoryItemDO
{		
	public float damage;

	public InventoryItemDO(float pDamage)
	{
		damage = pDamage;
	}

	public float Damage
	{
		get
		{
			return damage;
		}
	}

	public override string ToString()
	{
		return "Damage : " + Damage;
	}
}
