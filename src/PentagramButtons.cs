/*
 * Fades the pentagram out, then deactivates it 1.2 s later through Invoke, which finds
 * DisablePentagram by name.
 */
using UnityEngine;

public class PentagramButtons : MonoBehaviour
{
    public GameObject pentagram;

    public void FadePentagram()
    {
        pentagram.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("DisablePentagram", 1.2f);
    }

    public void DisablePentagram()
    {
        pentagram.SetActive(false);
    }


}
