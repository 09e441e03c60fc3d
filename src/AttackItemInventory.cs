using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// attack item inventory: holds the attack item inventory
/// </summary>
public class AttackItemInventory
{
		private const int	INVENTORY_SIZE = 3; 
		Dictionary<string, Stack> items	;// items map
		bool stackExists ;

		public AttackItemInventory ()
		{
				items = new Dictionary<string, Stack> () ;
		}

		/// <summary>
		/// adds item on the collection of stack items
		/// </summary>
		/// <param name="bar">Bar.</param>
		/// <param name="pItem">P item.</param>
		/// <param name="payLine">Pay line.</param>
		public  void addItem (EnergyBarHandler bar, SlotItemDO pItem, int payLine)
		{
				// A new kind is dropped silently once three kinds are held; kinds already held are
				// always accepted, with no limit on stack depth.
				if ((!items.ContainsKey (pItem.itemId)
						&& items.Count == INVENTORY_SIZE))
						return ; 

				Stack aStack = null ;
				string text = string.Empty ;

				if (items.ContainsKey (pItem.itemId)) {
						aStack = items [pItem.itemId] ;	
						stackExists = true ;
				} else {
						aStack = new Stack () ;
						items.Add (pItem.itemId, aStack) ;
						stackExists = false ;
				}

				// Attack-value items add one entry for the pay line; others add one entry per unit
				// of quantity, and only they set the result text.
				if (pItem.attackType == GPC.AttackItemType.AttackValue) {
						aStack.Push (new InventoryItemDO (pItem.getUsageValue (payLine))) ;
				} else {
						text = pItem.getItemQuantity (payLine) + " " + pItem.optionalName ;
						for (int i=0; i<pItem.getItemQuantity(payLine); i++) 
								aStack.Push (new InventoryItemDO (pItem.getUsageValue (-1))) ;
				}

	

				// set the text result animator
				bar.spinner.resultTextAnimator (text) ;

				// add the ui thumbnail
				if (!stackExists)
						bar.addButtonUi (pItem, aStack.Count) ;
				else
						bar.updateButtonUi (pItem, aStack.Count) ;

	


		}

		/// <summary>
		/// use an item, return an item from the stack
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="bar">Bar.</param>
		/// <param name="pItem">P item.</param>
		public InventoryItemDO useItem (EnergyBarHandler bar, SlotItemDO pItem) {

				// The caller must hold this item, since a missing key throws. Stacks are removed
				// when emptied, so Pop never sees an empty one.
				Stack usedStack = items [pItem.itemId] ;
				InventoryItemDO aItem = (InventoryItemDO)usedStack.Pop () ;

				// remove stack if empty
				if (usedStack.Count == 0) {
						Debug.Log ("stack count after usage  : " + usedStack.Count + " *************REMOVING" ) ;
						// Dropping the empty stack frees one of the three kind slots.
						items.Remove (pItem.itemId) ;
						bar.removeButtonUi (pItem) ;
				}
				else
				{
						Debug.Log ("stack count after usage  : " + usedStack.Count) ;
						bar.updateButtonUi (pItem, usedStack.Count) ;
				}

				return aItem ;
		}

		/// <summary>
		/// print the actual contents of the inventory
		/// </summary>
		public void  printInventory() {

				foreach (KeyValuePair<string, Stack> pair in items) {

						Stack aStack = pair.Value ;
						Debug.Log ("******STACK********** "  + pair.Key + "****COUNT****" + aStack.Count)  ;

						foreach (InventoryItemDO obj in aStack) 
								Debug.Log (obj) ;
				}
		}
}
