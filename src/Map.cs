/*
 * Each time the map is enabled, it reads the active scene's name, shows the floor plan holding
 * that room, hides the other, and sets a bool on that room's Animator. Floor 1 covers
 * Entrance_Redo, Foyer, Kitchen, Study, Hallway, Lab and ZER; floor 2 covers UpstairsLanding,
 * UtilityCloset and Bedroom. A scene with no match leaves both floors and every animator as they
 * were.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Map : MonoBehaviour
{
    public GameObject diningRoom;
    public GameObject kitchen;
    public GameObject foyer;
    public GameObject study;
    public GameObject lab;
    public GameObject ZER;
    public GameObject hallway;
    public GameObject grandRoom;
    public GameObject utilityCloset;
    public GameObject upstairsLanding;
    public GameObject bedroom;
    /// <summary>
    /// Holds the Animator of the last matched room and is reassigned on each enable.
    /// </summary>
    Animator anim;

    public GameObject floor1;
    public GameObject floor2;

    GameObject currentFloorplan;
    GameObject otherFloorplan;

    // Update is called once per frame
    public void Update()
    {
    }

    /// <summary>
    /// OnEnable runs every time the map object is activated, so the indicator follows the scene
    /// current at that moment. The bools are only ever set true here; nothing resets a room's flag
    /// once it has been set.
    /// </summary>
    void OnEnable() {
        // Names compare exactly and case-sensitively, so a renamed scene matches no branch.
        string sceneName = SceneManager.GetActiveScene().name;
        //Sets the Game Object of the room indicator.
        if(sceneName == "Entrance_Redo") {
            floor1.SetActive(true);
            floor2.SetActive(false);
            // Entrance_Redo has no room field of its own; it marks the grand room instead.
            anim = grandRoom.GetComponent<Animator>();
            anim.SetBool("InRoom", true);
            Debug.Log("In Entrance");
        }
        if(sceneName == "Foyer") {
            floor1.SetActive(true);
            floor2.SetActive(false);
            anim = foyer.GetComponent<Animator>();
            anim.SetBool("InRoom", true);
            Debug.Log("In Foyer");
        }
        if(sceneName == "Kitchen") {
            floor1.SetActive(true);
            floor2.SetActive(false);
            anim = kitchen.GetComponent<Animator>();
            anim.SetBool("InRoom", true);
            Debug.Log("In Kitchen");
        }
        if(sceneName == "Study") {
            floor1.SetActive(true);
            floor2.SetActive(false);
            anim = study.GetComponent<Animator>();
            anim.SetBool("InRoom", true);
            Debug.Log("In Study");
        }
        if(sceneName == "Hallway") {
            floor1.SetActive(true);
            floor2.SetActive(false);
            anim = hallway.GetComponent<Animator>();
            // Hallway sets InRoom_WithChild rather than InRoom, so its Animator controller needs
            // that bool.
            anim.SetBool("InRoom_WithChild", true);
            Debug.Log("In Hallway");
        }
        if(sceneName == "Lab") {
            floor1.SetActive(true);
            floor2.SetActive(false);
            anim = lab.GetComponent<Animator>();
            anim.SetBool("InRoom", true);
            Debug.Log("In Lab");
        }
        if(sceneName == "ZER") {
            floor1.SetActive(true);
            floor2.SetActive(false);
            anim = ZER.GetComponent<Animator>();
            anim.SetBool("InRoom", true);
            Debug.Log("In ZER");
        }
        if(sceneName == "UpstairsLanding") {
            floor2.SetActive(true);
            floor1.SetActive(false);
            anim = upstairsLanding.GetComponent<Animator>();
            anim.SetBool("InRoom", true);
            Debug.Log("In Upstairs Landing");
        }
        if(sceneName == "UtilityCloset") {
            floor2.SetActive(true);
            floor1.SetActive(false);
            anim = utilityCloset.GetComponent<Animator>();
            anim.SetBool("InRoom", true);
            Debug.Log("In Utility Closet");
        }
        if(sceneName == "Bedroom") {
            floor2.SetActive(true);
            floor1.SetActive(false);
            anim = bedroom.GetComponent<Animator>();
            anim.SetBool("InRoom", true);
            Debug.Log("In Bedroom");
        }
    }
}
