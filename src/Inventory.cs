/*
 * Holds up to space items and keeps the items list and the Slot objects in step; AddItem fills the
 * first empty slot, and Remove clears the slot indexed by the item's slotNumber.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public int space = 9; //max items
    public List<InventoryItem> items = new List<InventoryItem>();
    public int playerCrumbs;

    public delegate void OnItemChanged();
    public OnItemChanged OnItemChangedCallBack; //Scene Management referencing when item has changed, for drag-drop event

    public List<Slot> slots;
    public ToggleInventoryView inventoryToggle;


    private void Start() {
        int i = 0;
        // Slots and items are paired by index here: slot i, when it already holds an item, is
        // refilled with items[i].
        foreach (Slot slot in slots) {

            if (slot.currentItem != null) {
                slot.AddItemToSlot(items[i]);
            }
            i++;
        }
    }

    public void AddItem(InventoryItem item) {
        Debug.Log("Adding Object");
        
        if(items.Count == space - 1) {
            Debug.Log("No more space in inventory.");
            return;
        }

        foreach (Slot slot in slots) {
            if (slot.currentItem == null) {
                slot.AddItemToSlot(item);
                items.Add(item);
                return;
            }
        }
    }

    public void Remove(InventoryItem item) {
        // Relies on slotNumber matching the slot's index in slots, a value Slot.AddItemToSlot
        // records.
        slots[item.slotNumber].RemoveItemFromSlot();
        items.Remove(item);
        
    }

    public void ReOrderSlots(int reOrderFrom) {
        for(int i = reOrderFrom; i < slots.Count; i++) {
        }
    }

}
