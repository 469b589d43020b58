using System.Collections.Generic;
using UnityEngine;

public class Folder_Control : MonoBehaviour
{

    #region Singleton

    public static Folder_Control instance;

    private void Awake()
    {
        // A second instance only logs a warning; the first stays as instance and the second is not
        // destroyed.
        if(Folder_Control.instance != null)
            {
                Debug.LogWarning("Instance of more than one inventory");
                return;
            }
        instance = this;
    }
    #endregion

    public GameObject folderUI;
    public GameObject folderParent;

    public delegate void OnItemChanged();
    public OnItemChanged OnItemChangedCallBack;

    public int space = 6;

    public List<InventoryItem> notes = new List<InventoryItem>();
    public void Add(InventoryItem note)
    {
        // A note past space is refused with a log and no callback.
        if(notes.Count >= space)
            {
                Debug.Log("No more space in inventory.");
                return;
            }

        notes.Add(note);

        // Listeners are optional; with none attached the change happens silently.
        if(OnItemChangedCallBack != null)
            {
                OnItemChangedCallBack.Invoke();
            }
    }

    //Function remove() is for removing items from the inventory in any possible design situation.
    //It may be used for UI interaction, such as clicking an X on a specific item.
    public void Remove(InventoryItem note)
    {
        notes.Remove(note);

        // Listeners are notified even when the note was not in the list.
        if(OnItemChangedCallBack != null)
            {
                OnItemChangedCallBack.Invoke();
            }
    }
}
