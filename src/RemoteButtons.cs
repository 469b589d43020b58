/*
 * Sends remoteOut to the canvas Animator on each press, then flips it.
 */
using UnityEngine;

public class RemoteButtons : MonoBehaviour
{
    public bool remoteOut;
    public Animator canvasAnim;

    public void PressButton()
    {
        canvasAnim.SetBool("RemoteOut", remoteOut);
        remoteOut = !remoteOut;
    }
}
