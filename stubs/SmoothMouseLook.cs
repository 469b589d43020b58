// Stand-in for the mouse-look script of the shooter's player: it keeps whether it locks the cursor; the
// camera is not turned.
using UnityEngine;

public class SmoothMouseLook : MonoBehaviour
{
    public bool lockCursor = true;
}
