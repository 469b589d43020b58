/*
 * Holds the pentagram's module buttons and wakes the causation button by firing its Awaken
 * animator trigger.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class Pentagram_Controller : MonoBehaviour
{
    public static bool scientificMethodDone;

    public GameObject scientificMethodButton;
    public GameObject causationButton;

    public void EnableCausation()
    {
        causationButton.GetComponent<Animator>().SetTrigger("Awaken");
    }
    
}
