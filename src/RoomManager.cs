/*
 * Sits in each room scene. It finds the persistent GameManager by its GM tag or spawns one from
 * the prefab, then labels the room, points this canvas at the main camera, and switches the HUD
 * between mini-game and regular mode. It also gives UI buttons one-call wrappers for setting quest
 * states, enlarging or resetting the map, and changing scene.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class RoomManager : MonoBehaviour
{
    public string roomName = " ";

    public GameObject gmPrefab;

    public GameObject gm;

    public GameObject mapPanel;

    public GameObject mapImage;

    public bool miniGameMode = false;

    /// <summary>
    /// Runs in Awake, so a GameManager exists before Start methods such as ArrowTo's look one up by
    /// tag.
    /// </summary>
    void Awake()
    {
        // See if GameManager is already instantiated from previous scene
        if(!GameObject.FindGameObjectWithTag("GM")) {
            gm = Instantiate(gmPrefab);
        }
        else {
            gm = GameObject.FindGameObjectWithTag("GM");
        }
        // Cached from the GameManager for SetScaleOfMap and ResetMapScale.
        mapPanel = gm.GetComponent<GameManager>().map.gameObject;
        mapImage = gm.GetComponent<GameManager>().mapImage;
 
        gm.GetComponent<GameManager>().roomLabelText.text = roomName;
        gm.GetComponent<GameManager>().roomLabel.SetActive(true);
        if(GetComponent<Canvas>()) {
            GetComponent<Canvas>().worldCamera = Camera.main;
        }
        if(miniGameMode == true) {
            gm.GetComponent<GameManager>().MiniGameMode();
        }
        else {
            gm.GetComponent<GameManager>().RegularMode();
        }
    }

    //These two functions below are to set the player's progess for the pentagram in one line.
    public void SetQuestStateSuccess(string questName) {
        QuestLog.SetQuestState(questName, QuestState.Success);
        Debug.Log(QuestLog.GetQuestState(questName));
    }

    public void SetQuestStateActive(string questName) {
        QuestLog.SetQuestState(questName, QuestState.Active);
        Debug.Log(QuestLog.GetQuestState(questName));
    }

    public void SetScaleOfMap() {
        Debug.Log(mapImage.transform.position);
        mapPanel.SetActive(true);
        // Raises the map 100 local units and shrinks it to 85%; ResetMapScale restores the origin
        // and unit scale.
        mapImage.transform.localPosition = new Vector3(0f, 100f, 0f);
        mapImage.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        Debug.Log(mapImage.transform.position);
    }

    public void ResetMapScale() {
        mapPanel.SetActive(false);
        mapImage.transform.localPosition = new Vector3(0f, 0f, 0f);
        mapImage.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void LoadLevel(string levelName) {
        gm.GetComponent<GameManager>().ChangeScene(levelName);
        // RegularMode runs immediately, while the scene switch itself happens later inside the
        // GameManager's coroutine.
        if(levelName == "Entrance") {
            gm.GetComponent<GameManager>().RegularMode();
        }
    }
}
