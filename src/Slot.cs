/*
 * One inventory cell. Adding and removing keep currentItem, the child DragDrop's item, the icon
 * look and the item's slotNumber in agreement, and a drop snaps the dragged object back to its
 * anchor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Slot : MonoBehaviour, IDropHandler
{
    public int slotNumber;
    public InventoryItem currentItem;
    public Image itemIcon;
    public Sprite blankIcon;
    public Text itemText;

    public void AddItemToSlot(InventoryItem item)
    {
        currentItem = item;
        // Requires a DragDrop among this slot's children; DragDrop ignores drags while its item is
        // null, so this makes the filled slot draggable.
        GetComponentInChildren<DragDrop>().item = currentItem;
        itemIcon.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        itemIcon.color = Color.white;
        itemIcon.sprite = currentItem.icon;
        currentItem.slotNumber = slotNumber;
    }

    public void RemoveItemFromSlot()
    {
        // Must run before currentItem is cleared on the next line; the empty look is a 20x20
        // half-transparent blank icon, against 100x100 opaque when filled.
        currentItem.slotNumber = 0;
        currentItem = null;
        GetComponentInChildren<DragDrop>().item = null;
        itemIcon.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(20, 20);
        itemIcon.color = new Color(1f, 1f, 1f, .5f);
        itemIcon.sprite = blankIcon;
    }

    public void ShowItemDetails()
    {
        //stop if no item
        if (currentItem == null) { return; }

        if (itemText.gameObject.activeInHierarchy)
        {
            itemText.gameObject.SetActive(false);
        }
        itemText.text = "<b>" + currentItem.name + "</b>" + " - " + currentItem.description;
        // The text object ends active in every case, and is switched off first when it was already
        // showing.
        if (!itemText.gameObject.activeInHierarchy)
        {
            itemText.gameObject.SetActive(true);
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        if(eventData.pointerDrag != null)
        {
            eventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        }
    }
}
