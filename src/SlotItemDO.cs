/*
 * Describes a slot symbol: its type, attack kind, energy cost, and per-payline quantities and
 * usage values for three to six matches.
 */
using UnityEngine;

[System.Serializable]
public class SlotItemDO
{
    public string optionalName;
    public string itemId;
    public GPC.ItemType type;
    public GPC.AttackItemType attackType;
    public int[] paylineQuantity;  // Three - Six Payline
    public float[] usageValue;
    public float energyConsumed;

    public float getUsageValue(int payLine)
    {
        if (payLine == -1)
        {
            return usageValue[0];
        }
        // Payline counts map to array indices by subtracting three, so a count of 6 reads index 3;
        // -1 falls back to the first entry.
        return usageValue[payLine - 3];
    }
    public float getItemQuantity(int payLine)
    {
        return paylineQuantity[payLine - 3];
    }
}
