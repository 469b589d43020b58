using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// On scene start, hides the rat butler once the Talk To Rat Butler quest has reached Success.
/// </summary>
public class Entrance : MonoBehaviour
{
    public GameObject ratButler;
    // Start is called before the first frame update
    void Start()
    {
        if(PixelCrushers.DialogueSystem.QuestLog.GetQuestState("Talk To Rat Butler") == QuestState.Success) {
            //If the player has met/talked to Fortask,
            //Hides Fortask.
            ratButler.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
