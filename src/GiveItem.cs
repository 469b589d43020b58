using UnityEngine;

/// <summary>
/// Gives an item to the inventory held by the object tagged "GM".
/// </summary>
public class GiveItem : MonoBehaviour
{
    public InventoryItem item;  //item to give
    public Inventory inventory; //inventory to give it to
    public bool hasBeenGivenItem;

    // Start is called before the first frame update
    void Start()
    {
        //gets inventory now
        inventory = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>().inventory;
    }

    // Update is called once per frame
    void Update()
    {
        // The lookup is retried every frame until an inventory is found.
        if (inventory == null)
        {
            //gets inventory if no current inventory exists
            inventory = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>().inventory;
        }
    }

    public void PassItemToInventory()
    {
        Debug.Log("Adding " + item.name);
        inventory.AddItem(item);
        // The flag is set even when AddItem returns without placing the item.
        item.inInventory = true;
    }
}
