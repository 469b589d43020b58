using UnityEngine;

public class ToggleInventoryView : MonoBehaviour
{
    public Animator inventoryAnim; //inventory to view
    public bool inventoryIsOn; //keeps track of inventory's current state

    public GameObject bottomGradient; //color effect for bottom half of screen

    public GameObject itemDescriptionText;
    public GameObject crumbCounter;

    // Update is called once per frame
    public void Update() {
        if (Input.GetKeyDown(KeyCode.I)) {
            ToggleInventory();
        }

    }

    //public void for the button to call
    public void ToggleInventory() {
        inventoryIsOn = !inventoryIsOn;

        if (inventoryIsOn) {
            // An inactive gradient must be activated first so its animator can run; if it is
            // already active, it is faded in instead.
            if (!bottomGradient.activeInHierarchy) {
                //need to set to active first for animation to work properly
                bottomGradient.SetActive(true);
            }
            else {
                bottomGradient.GetComponent<Animator>().SetTrigger("FadeIn");
            }
        }
        else {
            bottomGradient.GetComponent<Animator>().SetTrigger("FadeOut");
            
            // Item details are hidden whenever the inventory closes.
            itemDescriptionText.SetActive(false);
        }

        inventoryAnim.SetBool("IsOn", inventoryIsOn);

        Debug.Log("bonk");
    }


}
