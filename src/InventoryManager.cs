using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene singleton holding the six item slots, saved as ItemIDs under Const.ITEMBUTTON1 to
/// ITEMBUTTON6; tapping a slot selects its item.
/// </summary>
public class InventoryManager : MonoBehaviour {

    static readonly string[] SlotKeys = {
        Const.ITEMBUTTON1, Const.ITEMBUTTON2, Const.ITEMBUTTON3,
        Const.ITEMBUTTON4, Const.ITEMBUTTON5, Const.ITEMBUTTON6,
    };

    // The six slot buttons, set in the inspector; each shows its item's image in its RawImage.
    public Button[] ItemButtons;

    ItemID[] items = new ItemID[6];
    ItemID selectedItem = ItemID.NONE;
    ItemInventory inventory;

    static InventoryManager _instance = null;
    public static InventoryManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // A second copy is destroyed at once, so the first instance always wins.
        if (_instance)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        _instance = this;
    }

    // Use this for initialization
    void Start () {

        inventory = (ItemInventory)Resources.Load("EscapeGames/ItemInventory");
        for (int i = 0; i < ItemButtons.Length; i++) {
            int tmp = i;
            ItemButtons[i].onClick.AddListener(() => ItemButtonPressed(tmp));
        }
        LoadItemFromPrefs();
    }

    /// <summary>
    /// Puts the item into the first empty slot.
    /// </summary>
    public void GotItem(ItemID id) {

        int slot = System.Array.IndexOf(items, ItemID.NONE);
        if (slot >= 0) {
            items[slot] = id;
            SaveItems();
        }
    }

    /// <summary>
    /// Empties the slot that holds the item, and drops it from the selection.
    /// </summary>
    public void LostItemID(ItemID id) {

        int slot = System.Array.IndexOf(items, id);
        if (slot >= 0) {
            items[slot] = ItemID.NONE;
            if (selectedItem == id) {
                selectedItem = ItemID.NONE;
            }
            SaveItems();
        }
    }

    /// <summary>
    /// NONE when nothing is selected.
    /// </summary>
    public ItemID GetSelectedItemID() {
        return selectedItem;
    }

    public void LoadItemFromPrefs() {

        for (int i = 0; i < items.Length; i++) {
            items[i] = (ItemID)PlayerPrefs.GetInt(SlotKeys[i], 0);
        }
        selectedItem = ItemID.NONE;
        UpdateSlotImages();
    }

    void ItemButtonPressed(int slot) {
        selectedItem = items[slot];
    }

    void SaveItems() {

        for (int i = 0; i < items.Length; i++) {
            PlayerPrefs.SetInt(SlotKeys[i], (int)items[i]);
        }
        PlayerPrefs.Save();
        UpdateSlotImages();
    }

    void UpdateSlotImages() {

        for (int i = 0; i < ItemButtons.Length; i++) {
            Item item = inventory.ItemFromID(items[i]);
            ItemButtons[i].GetComponent<RawImage>().texture = item ? item.ItemImage : null;
        }
    }
}
