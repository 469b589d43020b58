/*
 * Marks a peg as captured once an object tagged Player touches it and then leaves: on exit it
 * turns white, disables its circle collider and retags itself Captured.
 */
using UnityEngine;

public class PegTarget : MonoBehaviour
{
    public bool isConnected = false;

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            isConnected=true;
        } 
    }
    public void OnCollisionExit2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player" && isConnected)
        {
            isConnected = true;
            GetComponent<SpriteRenderer>().color = Color.white;
            GetComponent<CircleCollider2D>().enabled = false;
            this.tag = "Captured";
        }
    }
}
