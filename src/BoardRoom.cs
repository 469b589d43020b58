/*
 * Runs the board room scene. Awake restores the time scale and picks a conversation from the
 * Wrangler and Shooter quest states. Start switches the GameManager to mini-game mode. The other
 * public methods are hooks that set quest states, start a named conversation, or change scene
 * after a half-second delay through the GameManager reached via RoomManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class BoardRoom : MonoBehaviour
{
    public DialogueSystemTrigger trigger;

    public void Awake()
    {
        // Set to 1 here so the later WaitForSeconds delays, which run on scaled time, can finish
        // even if time was paused when this scene loaded.
        Time.timeScale = 1f;

        if (QuestLog.GetQuestState("Play Wrangler") == QuestState.Success && QuestLog.GetQuestState("Play Zombie Shooter") != QuestState.Success)
        {
            // After Wrangler alone, only this conversation starts.
            TriggerConversation("Module1/ScientificMethod");

            Debug.Log("Hello.....");
        }
        else if (QuestLog.GetQuestState("Play Wrangler") == QuestState.Success && QuestLog.GetQuestState("Play Zombie Shooter") == QuestState.Success)
        {
            TriggerConversation("Module1/PostShooterDialogue");

            Debug.Log("Hello.....");
        }
        else
        {
            // With Wrangler not done, the trigger's default conversation starts.
            trigger.OnUse();
        }
    }

    public void Start()
    {
        // Requires a RoomManager on this same object whose gm field holds the GameManager.
        GetComponent<RoomManager>().gm.GetComponent<GameManager>().MiniGameMode();

    }

    public void SetQuestActive(string questName)
    {
        QuestLog.SetQuestState(questName, QuestState.Active);
    }

    public void FinishScientificModule()
    {
        QuestLog.SetQuestState("Scientific Method Module", QuestState.Success);
        // Completing the scientific module at once makes the causation module the active quest.
        QuestLog.SetQuestState("Causation Module", QuestState.Active);

        Debug.Log(QuestLog.GetQuestState("Scientific Method Module"));
    }

    public void FinishCausationModule()
    {
        QuestLog.SetQuestState("Causation Module", QuestState.Success);

        Debug.Log(QuestLog.GetQuestState("Causation Module"));
    }

    public void TriggerConversation(string convoName)
    {
        // The name must be set before OnUse, since OnUse starts whatever conversation the trigger
        // holds at that moment.
        trigger.conversation = convoName;
        trigger.OnUse();
    }

    public void SwitchToZombieWrangler()
    {
        StartCoroutine(SwitchToWrangler());
    }

    IEnumerator SwitchToWrangler()
    {
        // Waits half a second of scaled time before the scene change; the shooter and contraption
        // switches use the same delay.
        yield return new WaitForSeconds(0.5f);
        GetComponent<RoomManager>().gm.GetComponent<GameManager>().ChangeScene("Zombie Wrangler");
    }

    public void SwitchToZombieShooter()
    {
        StartCoroutine(SwitchToShooter());
    }

    IEnumerator SwitchToShooter()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<RoomManager>().gm.GetComponent<GameManager>().ChangeScene("ZombieShooter_3D");
    }

    public void SwitchToContraptionScene()
    {
        StartCoroutine(SwitchToContraption());
    }

    IEnumerator SwitchToContraption()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<RoomManager>().gm.GetComponent<GameManager>().ChangeScene("Contraption");
    }


}
