/*
 * Holds one slot outcome, the matched item and its payline count; setResult overwrites both values
 * and printResult writes them to the Unity log.
 */
using UnityEngine;

[System.Serializable]
public class ResultDO
{
    SlotItemDO item;
    int payLine;
    public ResultDO(SlotItemDO pItem, int pPayLine)
    {
        item = pItem;
        payLine = pPayLine;
    }

    public void setResult(SlotItemDO pItem, int pPayLine)
    {
        item = pItem;
        payLine = pPayLine;
    }

    public void printResult()
    {
        Debug.Log(
            "Item id : " + item.itemId + "\tCount : " + payLine
            );

    }

    public SlotItemDO getItem()
    {
        return item;
    }

    public int getPlayLine()
    {
        return payLine;
    }

}
