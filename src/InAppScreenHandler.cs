/*
 * Fills each in-app item view on wake with the ID, coin quantity and price stored at its index in
 * InAppHandler's arrays.
 */
using UnityEngine;

public class InAppScreenHandler : GenericMenus.GM_UIView
{
	public InAppItemScript[] items;
	
    public InAppScreenHandler()
    {

    }

	
	private void Awake()
	{
		base.Awake();
		for(int i = 0; i < items.Length; i++)
		{
			setItemDetails(i, items[i]);
		}
	}

	private void setItemDetails(int index, InAppItemScript pItem)
	{
		// Each InAppHandler array must have at least as many entries as items, or indexing throws.
		pItem.setItem ( InAppHandler.InAppIDArray[index],InAppHandler.CoinsQuantityArray[index],InAppHandler.PriceCoinsArray[index]    );
	}
}
