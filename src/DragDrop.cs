using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An inventory item icon that can be dragged out of its slot and glides back to the slot's centre
/// when released.
/// </summary>
public class DragDrop : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private RectTransform transform;
    private CanvasGroup canvasGroup;
    private Slot slot;

    //Assign canvas to anchor drag-and-drop items
    public Canvas canvas;

    public InventoryItem item;


    private void Awake()
    {
        transform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
        slot = GetComponentInParent<Slot>();

        // The dragged item is taken from the parent slot if the slot already holds one.
        if (slot.currentItem != null)
        {
            item = slot.currentItem;
        }
    }

    public void UseItem()
    {
        //first resets inventory
        GetComponentInParent<Inventory>().Remove(item);
        GetComponentInParent<Inventory>().inventoryToggle.ToggleInventory();

        //then resets image
        StartCoroutine(EndDragObject());
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("OnPointerDown");
    }

    public void OnBeginDrag(PointerEventData eventData)
    {

        //stop if no item
        if (item == null) { return; }

        // Raycasts are turned off while dragging so the drop target under the icon, not the icon
        // itself, receives OnDrop.
        canvasGroup.blocksRaycasts = false;
        canvasGroup.alpha = .4f;
    }

    public void OnDrag(PointerEventData eventData)
    {

        //stop if no item
        if (item == null) { return; }

        // The position as a screenspace point divided by screenspace units of area
        transform.anchoredPosition += eventData.delta / canvas.scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        //stop if no item
        if (item == null) { return; }

        //always starts at the slot the item was dragged from
        StartCoroutine(EndDragObject());
    }

    /// <summary>
    /// Lerps the icon back to its anchor over 0.15 s. For example, at 60 fps with a delta time of
    /// about 0.0167 s the glide takes about 9 frames.
    /// </summary>
    public IEnumerator EndDragObject()
    {
        float currentTime = 0;
        float duration = 0.15f;

        Vector3 startPos = transform.anchoredPosition;
        Vector3 resetPos = Vector3.zero;

        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;

            transform.anchoredPosition = Vector3.Lerp(startPos, resetPos, currentTime / duration);

            yield return null;
        }

        // Snaps exactly to zero, since the last lerp step can stop short when the time fraction is
        // below 1, and restores the look and raycasts set at drag start.
        transform.anchoredPosition = Vector3.zero;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.alpha = 1f;
        yield return null;
    }


}
