/*
 * Asset describing one item: id, pair and combined ids, name, image.
 */
using UnityEngine;

public class Item : ScriptableObject {

    public ItemID item_id;
    public ItemID PairItemId;
    public ItemID CombinedItemId;
    public string ItemName;
    public Texture2D ItemImage;
}
