/*
 * Flips the Animator's IsOpen bool on each call, tracking the state in isOpen.
 */
using UnityEngine;

public class HackingToggleGuide : MonoBehaviour
{
    bool isOpen;
    public void ToggleAnimatorBool()
    {
        GetComponent<Animator>().SetBool("IsOpen", !isOpen);
        isOpen = !isOpen;
    }
}
