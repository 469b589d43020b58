/*
 * Passes each trigger contact's collider to the parent's HitWithProjectile handler.
 */
using UnityEngine;

public class ZombieShooterHitbox : MonoBehaviour
{

    private void OnTriggerEnter(Collider collision)
    {
        transform.parent.SendMessage("HitWithProjectile", collision);
        Debug.Log("hit");

    }
}
