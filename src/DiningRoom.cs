/*
 * Shows the rat merchant while the rat-city quest is unassigned; once that quest has any other
 * state, it enables the rat-city hole's Button component instead.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

public class DiningRoom : MonoBehaviour
{
    public GameObject ratMerchant;
    public GameObject ratCityHole;

    private void Start()
    {
        if(QuestLog.GetQuestState("Visit Rat Merchant in Rat City") == QuestState.Unassigned)
        {
            ratMerchant.SetActive(true);
        }
        else
        {
            UnlockRatCity();
        }
    }

    public void UnlockRatCity()
    {
        ratCityHole.GetComponent<Button>().enabled = true;

        Debug.Log("Unlocked Rat City");
    }
}
