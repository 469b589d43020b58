/*
 * Lights a chip while an object tagged Player overlaps its 2D trigger. On exit it restores the
 * inactive color and clears the outline, unless Connection has tagged the chip Captured.
 */
using UnityEngine;

public class Peg : MonoBehaviour
{
    private SpriteRenderer sr;
    public Color inactiveColor;
    
    public Color activeColor;

    public bool hasConnected;
    public Material chipMat;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        sr.material = chipMat;
        sr.color = inactiveColor;
    }

    private void OnTriggerEnter2D (Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            sr.color = activeColor;
            sr.material.SetFloat("_InnerOutlineFade", 0.025f);
        }
    }

    private void OnTriggerExit2D (Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            sr.color = inactiveColor;
            if(gameObject.tag != "Captured")
            {
                sr.material.SetFloat("_InnerOutlineFade", 0f);
            }
        }
    }
}
