using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// On load, swaps the bookcase for the revealed hallway once UnlockedHallway is true; otherwise the
/// scene defaults stay.
/// </summary>
public class Study : MonoBehaviour
{
    GameManager gm;
    DialogueDatabase dataBase;
    public GameObject hallwayRevealed;
    public GameObject bookcase;
    void Awake()
    {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
        if(DialogueLua.GetVariable("UnlockedHallway").AsBool == true) {
            //If the player is able to open to the hallway,
            //Hides the bookcase,
            //Showing the revealed hallway.
            bookcase.SetActive(false);
            hallwayRevealed.SetActive(true);
        }
    }
}
