/*
 * Labels a navigation button with the level name, or its alternate title, unless it is a door, and
 * loads a scene through the GM-tagged GameManager when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowTo : MonoBehaviour
{
    GameManager gm;
    public string levelName;
    public Text buttonText;
    public bool altLevelTitle;
    public string altLevelName;
    public bool isDoor;
    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
        if(isDoor == false) {
            if(altLevelTitle == true) {
                buttonText.text = altLevelName;
            }
            else {
                buttonText.text = levelName;
            }
        }
    }

    public void LoadLevel() {
        // The alternate title only changes the label; the scene loaded is always levelName.
        gm.ChangeScene(levelName);
    }
}
