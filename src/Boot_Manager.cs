using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boot_Manager : MonoBehaviour
{
    public GameObject shopCanvas = null; // Empty bot shop gameobject, so it doesn't completely despawn

   
    public void CloseWindow()
    {
        StartCoroutine(CloseShop());
    }
    IEnumerator CloseShop()
    {
        // WaitForSeconds uses scaled time, so a time scale of 0 holds the shop open. Deactivating
        // this object also stops the coroutine before the close.
        yield return new WaitForSeconds(1);
        shopCanvas.SetActive(false);
    }
}
