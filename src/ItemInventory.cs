/*
 * Catalogue of item assets that resolves an ItemID to its Item.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemInventory : ScriptableObject
{
    public List<Item> InventoryItemList = new List<Item>();

    public Item ItemFromID(ItemID id)
    {
        if (id == ItemID.NONE) {
            return null;
        }

        // Linear scan; the first matching entry wins, and an unknown id yields null.
        for (int i = 0; i < InventoryItemList.Count; i++) {
            if (InventoryItemList[i].item_id == id) {
                return InventoryItemList[i];
            }
        }
        return null;
    }
}
