using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Restores the study door's state from the UnlockedStudy Lua variable each time this scene loads.
/// </summary>
public class DoorToStudy : MonoBehaviour
{
    GameManager gm;
    DialogueDatabase dataBase;
    public Animator door;
    void Awake()
    {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
        if(DialogueLua.GetVariable("UnlockedStudy").AsBool == true) {
            //Unlock the door to the study.
            //Done in Awake so it happens at the beginning,
            //Preventing the door from playing its animation again.
            door.Play("StudyDoor_Opened");
        }
    }
}
