using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Drives the module-unlock screen from Dialogue System quest states, recomputing which buttons are
/// usable every time it opens.
/// </summary>
public class Pentagram : MonoBehaviour
{
    private bool unlockedScientificMethod = true;
    private bool unlockedCausation = false;
    private bool unlockedPower = false;

    public GameObject scientificMethodButton;
    public GameObject causationButton;
    public GameObject powerButton;

    public Button[] buttons;
    // Start is called before the first frame update
    void Start()
    {
        //Function checks which buttons are interactable based on the quest states.
        RefreshPentagram();
    }

    /// <summary>
    /// On the first activation OnEnable runs before Start, so the first opening refreshes twice.
    /// </summary>
    public void OnEnable() {
        //Pentagram refreshes when it's opened/closed.
        RefreshPentagram();
    }

    /// <summary>
    /// Lets UI events such as a button's OnClick set a Dialogue System Lua variable by name.
    /// </summary>
    public void SetBoolTrue(string boolName) {
        DialogueLua.SetVariable(boolName, true);
    }

    public void RefreshPentagram() {
        Debug.Log(QuestLog.GetQuestState("Scientific Method Module"));
        if(QuestLog.GetQuestState("Scientific Method Module") == QuestState.Success) {
            //Sets the var to true in Lua, and activates the Image above the Scientific Method Button.
            scientificMethodButton.GetComponent<PentagramButton>().Unlock();
            //Makes the Scientific Method Button non-interactible after researching it.
            scientificMethodButton.GetComponent<PentagramButton>().translation.GetComponent<Button>().interactable = false;
            Debug.Log("Unlocking Scientific Method Button");
        }
        
        // A finished Causation module locks its own button and opens Power, unless Power is
        // already done.
        if(QuestLog.GetQuestState("Causation Module") == QuestState.Success) {
            causationButton.GetComponent<PentagramButton>().Unlock();
            causationButton.GetComponent<Button>().interactable = false;
            if(QuestLog.GetQuestState("Power Module") != QuestState.Success) {
                powerButton.GetComponent<Button>().interactable = true;
                //Hardcoded trigger for the Power Module.
                QuestLog.SetQuestState("Power Module", QuestState.Active);
            }
            Debug.Log("Unlocking Causation Button");
        }
        else if(QuestLog.GetQuestState("Causation Module") == QuestState.Active) {
            Debug.Log("Hello?");
            UnlockCausation();
            return;
        }

        if(QuestLog.GetQuestState("Power Module") == QuestState.Success) {
            // SendMessage calls Unlock on every component of the Power button that defines it.
            powerButton.SendMessage("Unlock");
        }
        else if(QuestLog.GetQuestState("Power Module") == QuestState.Active) {
            UnlockPower();
        }
    }

    public void UnlockCausation() {
        // Buttons at index 0 and 1 keep their state and every later button is disabled, so the
        // order of the array decides which stay usable.
        for(int i = 2; i < buttons.Length; i++) {
            buttons[i].interactable = false;
        }
        scientificMethodButton.SendMessage("Unlock");
        scientificMethodButton.GetComponent<PentagramButton>().translation.GetComponent<Button>().interactable = false;
        //The Causation button turns red, and is interactible.
        causationButton.GetComponent<Button>().interactable = true;
    }

    public void UnlockPower() {
        scientificMethodButton.SendMessage("Unlock");
        causationButton.SendMessage("Unlock");
        //Makes the Power button red and interactible.
        powerButton.GetComponent<Button>().interactable = true;
    }

    //Starts the fade-out coroutine for the Pentagram.
    public void ClosePentagram() {
        StartCoroutine(DisablePentagram());
    }

    /// <summary>
    /// Deactivation waits 5 seconds so the fade-out can play. A longer clip would be cut off, and
    /// the coroutine stops if this object is disabled first.
    /// </summary>
    IEnumerator DisablePentagram() {
        GetComponent<Animator>().Play("Pentagram_FadeOut");
        yield return new WaitForSeconds(5);
        gameObject.SetActive(false);
    }
}
