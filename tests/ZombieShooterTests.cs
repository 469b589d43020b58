/*
 * Tests the zombie shooter scene. The constructor builds a tagged zombie prefab with a hitbox
 * child and three bullet prefabs with rigidbodies. It loads a scene whose wave spawner and weapon
 * are wired to hidden UI objects. One test steps frame time through both waves and expects a win.
 * The other covers pausing, bullet switching and firing.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 14: the zombie shooter.
public class ZombieShooterTests : GameTest
{
    WaveSpawner_ZombieShooter spawner;
    Weapon weapon;

    public ZombieShooterTests()
    {
        var zombie = Engine.Prefab("Zombie");
        // The tag lets the Zombie property find live spawns, and Hit reaches the hitbox as child
        // 0.
        zombie.tag = "Zombie";
        zombie.AddComponent<ZombieShooterZombie>();
        Engine.Child(zombie, "Hitbox").AddComponent<ZombieShooterHitbox>();
        // The array index matches weapon.curBullet, so firing after pressing B spawns a clone of
        // Bullet 1.
        var bullets = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            bullets[i] = Engine.Prefab("Bullet " + i);
            bullets[i].AddComponent<Rigidbody>();
        }
        Engine.AddScene("Board Room");
        Load("ZombieShooter_3D", () =>
        {
            spawner = Add<WaveSpawner_ZombieShooter>("Spawner");
            spawner.zombieTypes = new[] { zombie };
            spawner.spawnPoints = new[] { new GameObject("Spawn Point").transform };
            spawner.spawnPoints[0].position = new Vector3(3f, 0f, 9f);
            // With a single spawn point, every zombie from either wave appears at (3, 0, 9).
            spawner.waves = new[]
            {
                new WaveSpawner_ZombieShooter.Wave { name = "First", count = 2, rate = 2f },
                new WaveSpawner_ZombieShooter.Wave { name = "Last", count = 1, rate = 1f },
            };
            spawner.pauseScreen = Hidden("Pause Screen");
            spawner.winScreen = Hidden("Win Screen");
            spawner.ml = Add<SmoothMouseLook>("Player");
            weapon = Add<Weapon>("Gun");
            weapon.gameObject.AddComponent<MeshRenderer>();
            weapon.bullets = bullets;
            weapon.firePoint = new GameObject("Fire Point").transform;
            weapon.target = new GameObject("Target").transform;
            // This is a 90 degree turn about Y, so the target's forward axis points along +X,
            // which the force check in the firing test depends on.
            weapon.target.rotation = new Quaternion(0f, 0.70710677f, 0f, 0.70710677f);
            weapon.speed = 100f;
            weapon.crosshairs = Add<Image>("Crosshairs");
            weapon.crosshairNormal = new Sprite();
            weapon.crosshairsEliminate = new Sprite();
            weapon.cureBTex = new Texture();
            weapon.cureAIndicator = new GameObject("Cure A");
            weapon.cureBIndicator = Hidden("Cure B");
        });
    }

    /// <summary>
    /// Returns a tagged zombie or null, and the tests keep at most one alive at a time.
    /// </summary>
    static GameObject Zombie => GameObject.FindGameObjectWithTag("Zombie");

    static void Hit(GameObject zombie)
    {
        var projectile = Add<Collider>("Projectile");
        zombie.transform.GetChild(0).SendMessage("OnTriggerEnter", projectile);
        // Unity's overloaded == reports destroyed objects as null, which Assert.Null would not
        // see.
        Assert.True(projectile.gameObject == null);
        Assert.True(zombie == null);
    }

    [Fact]
    public void WavesSpawnAfterTheCountdownAndClearingTheLastWins()
    {
        // Five one-second frames spawn nothing and the next 0.1 s frame spawns one, so the
        // countdown ends between 5 and 5.1 seconds.
        Engine.Frame(1f, 5);
        Assert.Null(Zombie);
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(3f, 0f, 9f), Zombie.transform.position);
        Hit(Zombie);
        // Four 0.1 s frames bring no second zombie, and the fifth brings the First wave's second
        // spawn.
        Engine.Frame(0.1f, 4);
        Assert.Null(Zombie);
        Engine.Frame(0.1f);
        Hit(Zombie);

        // This waits for the Last wave's single zombie, and the quest must stay unassigned until
        // it dies.
        Assert.True(Until(() => Zombie != null));
        Assert.Equal(QuestState.Unassigned, QuestLog.GetQuestState("Play Zombie Shooter"));
        Hit(Zombie);
        // Clearing the last wave stops time, completes the quest and shows the win screen.
        Assert.True(Until(() => Time.timeScale == 0f));
        Assert.Equal(QuestState.Success, QuestLog.GetQuestState("Play Zombie Shooter"));
        Assert.True(spawner.winScreen.activeSelf);

        spawner.SwitchToBoardRoom();
        Engine.Frame();
        Assert.Equal("Board Room", ActiveScene);
    }

    [Fact]
    public void EscapePausesAndTheWeaponSwitchesAndFires()
    {
        // Escape sets time scale to 0, shows the pause screen and disables mouse look, and
        // ResumeGame restores scale 1 and relocks the cursor.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(spawner.pauseScreen.activeSelf);
        Assert.False(spawner.ml.enabled);
        spawner.ResumeGame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Engine.Press(KeyCode.B);
        Engine.Frame();
        Assert.Equal(1, weapon.curBullet);
        Assert.True(weapon.cureBIndicator.activeSelf);
        Assert.Same(weapon.cureBTex, weapon.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));

        // Holding LeftShift selects bullet 2 and the eliminate crosshair, and releasing it returns
        // to bullet 1.
        Engine.Press(KeyCode.LeftShift);
        Engine.Frame();
        Assert.Equal(2, weapon.curBullet);
        Assert.Same(weapon.crosshairsEliminate, weapon.crosshairs.sprite);
        Engine.Release(KeyCode.LeftShift);
        Engine.Frame();
        Assert.Equal(1, weapon.curBullet);

        Engine.Press("Fire1");
        Engine.Frame();
        var force = GameObject.Find("Bullet 1(Clone)").GetComponent<Rigidbody>().force;
        // The speed of 100 goes entirely along +X, following the target's rotation.
        Assert.Equal(100f, force.x, 3);
        Assert.Equal(0f, force.z, 3);
    }
}
