/*
 * PickUp only logs the assigned item's name; no inventory list changes here.
 */
using UnityEngine;

public class AddItem : MonoBehaviour
{
    public InventoryItem item;

    public void PickUp() {
        Debug.Log("Adding " + item.name + " to inventory");
    }
}
