using UnityEngine;
using UnityEngine.UI;

public class PentagramButton : MonoBehaviour
{
    public GameObject runes;
    public GameObject translation;

    /// <summary>
    /// Unlocks the button without making it clickable, as Pentagram does for a researched module.
    /// </summary>
    public void Unlock()
    {
        Unlock(false);
    }

    /// <summary>
    /// Always swaps the runes for the translation, whether or not the button is made clickable.
    /// </summary>
    public void Unlock(bool enabled)
    {
        runes.SetActive(false);
        translation.SetActive(true);

        GetComponent<Button>().interactable = enabled;
    }
}
