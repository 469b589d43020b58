using UnityEngine;

// Creates scriptable objects of the InventoryItem class, which can be used
// to add items to the inventory when each object gets picked up.
[CreateAssetMenu(fileName = "NewItem", menuName = "Inventory/Item")]
public class InventoryItem : ScriptableObject {
    /// <summary>
    /// new hides Object.name, so the display name is kept apart from the asset name.
    /// </summary>
    new public string name = "New Item";
    public Sprite icon;
    public string description = "Description";
    public int price;

    //Used to figure out the item display in the display corresponding to the shop
    //prefab being used.
    public int slotNumber;

    //This isn't used in the inventory, but is used within the Dialogue trigger component.
    public string questInfo;
    public bool inInventory;
    /// <summary>
    /// A ScriptableObject runs Awake when the asset loads, so inInventory starts false at that
    /// point.
    /// </summary>
    public void Awake() {
        inInventory = false;
    }
}
