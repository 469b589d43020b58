/*
 * Each frame adds the scroll-wheel axis to currentScale, clamps it between minScale and maxScale,
 * and applies it as the x and y scale of thingToZoom.
 */
using UnityEngine;

public class GraphZoom : MonoBehaviour
{
    public float currentScale;
    public float maxScale;
    public float minScale = 1f;
    public float increment;
    public GameObject thingToZoom;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Zoom(Input.GetAxis("Mouse ScrollWheel"));
    }

    /// <summary>
    /// The parameter hides the increment field. From 1.95 with maxScale 2, a scroll of 0.1 gives
    /// 2.05, which clamps to 2.
    /// </summary>
    void Zoom(float increment)
    {
        currentScale += increment;
        if(currentScale >= maxScale)
        {
            currentScale = maxScale;
        }
        else if (currentScale <= minScale)
        {
            currentScale = minScale;
        }
        thingToZoom.transform.localScale = new Vector2(currentScale, currentScale);
    }
}
