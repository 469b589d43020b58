/*
 * Ensures a GameManager exists in Awake and switches it to mini-game mode in Start. On Play, it
 * either saves and starts the intro with the regular HUD or loads the saved game, depending on
 * whether the Finish Intro quest is active.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour
{
    public GameObject gmPrefab;

    public GameObject gmObj;
    GameManager gm;

    void Awake()
    {
        // See if GameManager is already instantiated from previous scene
        if(!GameObject.FindGameObjectWithTag("GM")) {
            gmObj = Instantiate(gmPrefab);
        }
        else {
            gmObj = GameObject.FindGameObjectWithTag("GM");
        }
        GetComponent<Canvas>().worldCamera = Camera.main;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Looked up again by tag here, after Awake has made sure one exists.
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
        gm.MiniGameMode();
    }

    public void PlayButton() {
        // An active Finish Intro quest means the intro is unfinished, so it saves and then loads
        // _Intro.
        if(QuestLog.GetQuestState("Finish Intro") == QuestState.Active) {
            gameObject.GetComponent<GameSaver>().SaveGame();
            gm.ChangeScene("_Intro");
            gm.RegularMode();
        } 
        else {
            gameObject.GetComponent<GameSaver>().LoadGame();
        }
    }

    public void ExitGame() {
        Debug.Log("Closing Game");
        gm.CloseGame();
    }
}
