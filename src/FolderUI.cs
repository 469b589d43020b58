/*
 * Mirrors Folder_Control's note list into the FolderSlots found under itemsParent, redrawing on
 * each change callback, and toggles the panel's FolderOpen animation. Start subscribes through
 * Folder_Control.instance, so that Awake must have run first; slots are gathered once.
 */
using UnityEngine;

public class FolderUI : MonoBehaviour
{
    public Transform itemsParent;
    Folder_Control folder;
    FolderSlots[] slots;
    public bool inventoryEmpty;
    public GameObject panel;
    Animator panelAnim;
    public bool folderIsOpen;

    void Start ()
    {
        folder = Folder_Control.instance;
        folder.OnItemChangedCallBack += UpdateUI;
        panelAnim = panel.GetComponent<Animator>();
        slots = itemsParent.GetComponentsInChildren<FolderSlots>();
    }
    void UpdateUI() {
        Debug.Log("UPDATING UI");
        if(slots.Length != 0)
        {
            inventoryEmpty = false;
        }
        if(slots.Length == 0)
        {
            inventoryEmpty = true;
        }
        
        // With 6 slots and 2 notes, slots 0 and 1 get notes 0 and 1, and slots 2 to 5 are cleared.
        for(int i = 0; i < slots.Length; i++) {
            if(i < folder.notes.Count) {
                //Adds an item to a slot as long as there's space.
                slots[i].AddNote(folder.notes[i]);
                
            }
            else {
                //Clears out the remaining slots.
                slots[i].ClearSlot();
                
            }
        }
    }

    public void ToggleFolder()
    {
    	folderIsOpen = !folderIsOpen;
    	if(folderIsOpen == true)
        {
        	panelAnim.SetBool("FolderOpen", true);
        }
        if(folderIsOpen == false)
        {
        	panelAnim.SetBool("FolderOpen", false);
        }
    }
}
