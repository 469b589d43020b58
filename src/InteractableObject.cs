using UnityEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A scene object that outlines while a draggable item hovers over it and advances a quest when the
/// correct item is dropped on it.
/// </summary>
public class InteractableObject : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    public InventoryItem necessaryItem;
    private GameObject draggedObject;
    public Conversation triggeredConvo;

    private Material mat;

    public void Start()
    {
        // Each object gets its own material copy, so changing the outline here leaves other images
        // that share the material unchanged.
        mat = new Material(GetComponent<Image>().material);
        GetComponent<Image>().material = mat;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Plain hovers with nothing being dragged are ignored.
        if(eventData.pointerDrag != null) //sees if there's an object being dragged
        {
            draggedObject = eventData.pointerDrag;
        }
        else
        {
            return;
        }

        //checks if the item is a drag and drop item
        if (draggedObject.GetComponent<DragDrop>())
        {
            mat.SetFloat("_OuterOutlineFade", 1f); //turn on outline when hovering over this object with a draggable object
        }


    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mat.SetFloat("_OuterOutlineFade", 0f); //turn off outline when pointer exits
    }

    public void OnDrop(PointerEventData eventData)
    {
        draggedObject = eventData.pointerDrag;
        //stop if the dragged object is not a drag and drop item
        if (!draggedObject.GetComponent<DragDrop>()) { return; }
        // The quest name comes from the dragged item, not from this object.
        string questname = draggedObject.GetComponent<DragDrop>().item.questInfo;

        mat.SetFloat("_OuterOutlineFade", 0f); //turn off outline

        //sees if the dragged object is the necessary item
        if (draggedObject.GetComponent<DragDrop>().item.name == necessaryItem.name)
        {
            //set Quest to Success using string from dragdrop component
            QuestLog.SetQuestState(questname, QuestState.Success);
            

            //use the item, moving it out of inventory and into nothing
            draggedObject.GetComponent<DragDrop>().UseItem();

            //move onto the next conversation
            GetComponent<DialogueSystemTrigger>().OnUse();
        }
    }
}
