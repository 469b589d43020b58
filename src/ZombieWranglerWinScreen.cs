/*
 * On start, logs the Sign Contract quest state and marks Play Wrangler as succeeded.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class ZombieWranglerWinScreen : MonoBehaviour
{
    public void Start() {
        Debug.Log(QuestLog.GetQuestState("Sign Contract"));
        QuestLog.SetQuestState("Play Wrangler", QuestState.Success);
    }
}
