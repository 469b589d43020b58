using UnityEngine;
using UnityEngine.SceneManagement;

/* Tells the Canvas in each scene what to use for its camera/sorting layers when spawning UI. */
public class CanvasCameraFinder : MonoBehaviour
{
    void Awake()
    {
        // A camera already set in the scene is kept; only an empty worldCamera is filled with
        // Camera.main.
        if(GetComponent<Canvas>().worldCamera == null) {
            GetComponent<Canvas>().worldCamera = Camera.main;
            //Sets the sortingLayer to ensure that this room doesn't error when spawning UI.
            GetComponent<Canvas>().sortingLayerName = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
