/*
 * Holds one folder slot: AddNote stores a note and shows its icon, ClearSlot empties it, and
 * UpdateFocus copies the stored note's name, description and icon into the detail fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class FolderSlots : MonoBehaviour
{
    public Image icon;
    InventoryItem note;
    public Text itemName;
    public Text itemDescription;
    public Image itemImage;

    public void AddNote(InventoryItem newNote)
    {
        note = newNote;
        icon.sprite = note.icon;
        itemImage.enabled = true;
        icon.enabled = true;
    }
    
    public void ClearSlot()
    {
        note = null;
        icon.sprite = null;
        icon.enabled = false;
    }

    public void UpdateFocus()
    {
        // Needs a note set by AddNote; after ClearSlot, note is null.
        itemName.text = note.name;
        itemDescription.text = note.description;
        itemImage.sprite = note.icon;
        itemImage.GetComponent<Image>().preserveAspect = true;
    }
}
