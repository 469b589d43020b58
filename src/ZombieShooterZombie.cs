using UnityEngine;

/// <summary>
/// A zombie of the shooter. Its hitbox child passes each hit on to HitWithProjectile.
/// </summary>
public class ZombieShooterZombie : MonoBehaviour
{
    /// <summary>
    /// The hit captures the zombie, so it no longer counts as a "Zombie" in the scene, and the
    /// projectile is used up.
    /// </summary>
    public void HitWithProjectile(Collider projectile)
    {
        Destroy(projectile.gameObject);
        Destroy(gameObject);
    }
}
