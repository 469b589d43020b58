/*
 * PickUp logs the note's name, then passes it to Folder_Control.instance.Add.
 */
using UnityEngine;

public class AddNote : MonoBehaviour
{
    public InventoryItem note;

    public void PickUp() {
        Debug.Log("Adding " + note.name + " to inventory");
        Folder_Control.instance.Add(note);
    }
}
