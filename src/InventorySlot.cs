using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One inventory slot: it holds an item, shows its icon and pushes the item's details to the shared
/// detail panel.
/// </summary>
public class InventorySlot : MonoBehaviour
{
    public Image icon;
    InventoryItem item;
    public GameObject discardButton;
    public Text itemName;
    public Text itemDescription;
    public Image itemImage;

    //Function transmits the item information to the Inventory Slot.
    public void AddItem(InventoryItem newItem)
    {
        //The location for the item is only clickable while
    	//an item is within it.
        GetComponent<Button>().interactable = true;

        //Equates newItem with the inputted item data.
        item = newItem;
        // newItem must not be null, because its icon is read straight away.
        icon.sprite = item.icon;

        //Sprites are enabled when an item is added to the slot.
        itemImage.enabled = true;
        icon.enabled = true;
    }

    //Clears out the slot of an item's data.
    public void ClearSlot()
    {
    	//The location for the item is disabled and uninteractible
    	//while there's nothing associated with the slot.
        GetComponent<Button>().interactable = false;

        //Item gets set to null and the sprite of the icon is unequated until the slot is cleared.
        item = null;
        // The detail texts and itemImage keep whatever they last showed.
        icon.sprite = null;

        //Image component associated with the icon is disabled.
        icon.enabled = false;
    }

    //Transmits the different components of the InventoryItem.
    public void UpdateFocus()
    {
        // Only valid on a filled slot; after ClearSlot, item is null and this throws.
        itemName.text = item.name;
        itemDescription.text = item.description;
        itemImage.sprite = item.icon;
        itemImage.GetComponent<Image>().preserveAspect = true;
        if(itemName.text != item.name)
            {
                discardButton.SetActive(false);
            }
    }

}
