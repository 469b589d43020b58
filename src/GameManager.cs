using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Manager that lives across scenes. It holds the shared UI, the crumb count and scene transitions.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject DM;

    public GameObject dmPrefab;

    public Inventory inventory;

    public GameObject roomLabel;

    public Text roomLabelText;

    public MapController map;

    public GameObject mapImage;

    public Animator loadingScreen;

    public GameObject screenBottomUI;
    public Text crumbsText;
    public int crumbCount;
    
    private bool journalOpen = false;
    void Awake()
    {
        // Kept across scene loads; RoomManager and TitleScreen create one only when no object
        // tagged GM exists.
        DontDestroyOnLoad(this);
        // Marks the starting scene on the map, since ChangeScene only marks later scenes.
        map.SwapIndicator(SceneManager.GetActiveScene().name);
    }

    void Start()
    {
        //Instantiates the Dialogue Manager contained in the game manager on load.
        if(!GameObject.FindGameObjectWithTag("DialogueManager")) {
            DM = Instantiate(dmPrefab);
        }
        // The Lua CrumbCount variable holds the stored value; the field and label are filled from
        // it at start.
        crumbCount = DialogueLua.GetVariable("CrumbCount").asInt;
        crumbsText.text = crumbCount.ToString();
    }

    public void JournalToggle() {
        //Checks if the journal is already open, and closes it if it is
        if(journalOpen == true) {
            DM.GetComponentInChildren<StandardUIQuestLogWindow>().Close();
        }
        //If the journal isn't open when this is called, opens the journal.
        if(journalOpen == false) {
            DM.GetComponentInChildren<StandardUIQuestLogWindow>().Open();
        }

        //Toggles the bool responsible for opening/closing the journal.
        journalOpen = !journalOpen;
    }

    public void MiniGameMode() {
        //Deactivates the inventory, the room label, and the bottom UI wrapper if a room serving just as a menu is loaded.
        roomLabel.SetActive(false);
        inventory.gameObject.SetActive(false);
        screenBottomUI.SetActive(false);
    }

    public void RegularMode() {
        roomLabel.SetActive(true);
        inventory.gameObject.SetActive(true);
        screenBottomUI.SetActive(true);
    }

    public void ChangeScene(string sceneName) {
        // A video player under this object is removed before leaving the scene.
        if(GetComponentInChildren<VideoPlayer>()) {
            Destroy(GetComponentInChildren<VideoPlayer>());
        }
        //Calls the coroutine for switching between scenes.
        StartCoroutine(TransitionToScene(sceneName));
        // Saving and the map update run at once, before the coroutine's 0.1 s wait ends and the
        // new scene loads.
        GetComponent<GameSaver>().SaveGame();
        map.SwapIndicator(sceneName);
    }

    /// <summary>
    /// Field, label and Lua variable change together, so dialogue and later starts read the same
    /// count.
    /// </summary>
    public void AddCrumbs(int num) {
        crumbCount += num;
        crumbsText.text = crumbCount.ToString();
        DialogueLua.SetVariable("CrumbCount", crumbCount);
    }

    /// <summary>
    /// No lower bound: taking more than is held gives a negative count.
    /// </summary>
    public void SubtractCrumbs(int num) {
        crumbCount -= num;
        crumbsText.text = crumbCount.ToString();
        DialogueLua.SetVariable("CrumbCount", crumbCount);
    }

    //Coroutine for switching to another scene.
    IEnumerator TransitionToScene(string sceneName) {
        Debug.Log("Transitioning to " + sceneName);
        //Turns off the Room label before transition, so it doesn't flicker between scene switches.
        roomLabel.SetActive(false);
        loadingScreen.Play("LoadingScreen_FadeOut");
        // The fade-out gets 0.1 s before the loading screen is hidden.
        yield return new WaitForSeconds(0.1f);
        loadingScreen.gameObject.SetActive(false);
        SceneManager.LoadScene(sceneName);
        loadingScreen.gameObject.SetActive(true);
        // The load takes effect at the next frame; waiting for it finds the new scene's canvas.
        yield return null;
        //Ensures that the game can find the proper camera EVERY TIME after scene load.
        GameObject.FindGameObjectWithTag("Scene").GetComponent<Canvas>().worldCamera = Camera.main;
    }

    public void CloseGame() {
        Application.Quit();
    }

    public void FSSwitch(bool isFs) {
        Screen.fullScreen = isFs;
    }
}
