/*
 * Runs a timed series of zombie waves. Update counts down, then starts the SpawnWave coroutine for
 * the current wave. It then waits until no object tagged Zombie is left before WaveCompleted moves
 * to the next wave or, after the last one, shows the win screen and stops time. The state field
 * gates each step, so a wave starts once and never while spawning or after the end. Escape pauses
 * the game by stopping time and the mouse-look script, and ResumeGame restores both.
 */
using PixelCrushers.DialogueSystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaveSpawner_ZombieShooter : MonoBehaviour
{

    /// <summary>
    /// Spawning runs while the coroutine places zombies, Waiting while they remain in the scene,
    /// Counting while the timer runs to the next wave, and End once the last wave is cleared.
    /// </summary>
    public enum SpawnState { Spawning, Waiting, Counting, End};

    [System.Serializable]
    public class Wave
    {
        public string name;
        public Transform zombie;
        public int count;
        /// <summary>
        /// Zombies spawned per second; the loop waits 1/rate seconds after each spawn, so 2 spaces
        /// them half a second apart.
        /// </summary>
        public float rate;
    }

    public Wave[] waves;
    /// <summary>
    /// Index of the wave to spawn next; it only grows, and only while a later wave exists.
    /// </summary>
    private int nextWave;
    private SpawnState state = SpawnState.Counting;
    public float timeBetweenWaves = 5;
    public float waveCountdown;
    /// <summary>
    /// Seconds until the next scene search for zombies, so the tag lookup runs about once per
    /// second instead of every frame.
    /// </summary>
    private float searchCountdown = 1;
    public GameObject[] zombieTypes;
    public int zombieAssignment;
    public GameObject currentZombie;
    public Transform[] spawnPoints;
    public GameObject pauseScreen, winScreen;

    private bool zombiesUncaptured = false;

    //stop player movement and camera calculation scripts while game is not in play
    public SmoothMouseLook ml;

    // Use this for initialization
    void Start()
    {
        if (spawnPoints.Length == 0)
        {
            Debug.LogError("No spawn points referenced.");
        }
        // The first wave starts only after a full timeBetweenWaves delay.
        waveCountdown = timeBetweenWaves;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }

        if (state == SpawnState.Waiting)
        {           
            // While zombies remain, the early return keeps the countdown from running and another
            // wave from starting.
            if (!ZombiesUncaptured())
            {
                WaveCompleted();
            } else
            {
                return;
            }
            
        } 
        if (waveCountdown <= 0)
        {
            // This stops a second coroutine from starting during spawning and stops any spawning
            // after the final wave.
            if(state != SpawnState.End & state != SpawnState.Spawning)
            {
                StartCoroutine(SpawnWave(waves[nextWave]));
            }
        }
        else
        {
            // Counts down by the frame's scaled time until the next wave is due.
            waveCountdown -= Time.deltaTime;
        }
    }

    void WaveCompleted()
    {
        Debug.Log("Wave Completed!");
        state = SpawnState.Counting;
        waveCountdown = timeBetweenWaves;

        // True when nextWave is the last index: with three waves, nextWave 2 gives 3 > 2, so the
        // game is won.
        if (nextWave + 1 > waves.Length - 1)
        {
            Win();
            // Zero time scale also makes PauseGame ignore Escape from here on.
            Time.timeScale = 0;
            state = SpawnState.End;
        } else
        {
            nextWave++;
        }
    }

    bool ZombiesUncaptured()
    {
        // Between searches this returns true, so a wave only counts as cleared on a search frame
        // that finds no zombie; the timer uses scaled time, so it halts while paused.
        searchCountdown -= Time.deltaTime;
        if (searchCountdown <= 0)
        {
            searchCountdown = 1;
            if (GameObject.FindGameObjectWithTag("Zombie") == null)
            {
                    return false;
            }
        }
        return true;
    }

    IEnumerator SpawnWave(Wave _wave)
    {
        state = SpawnState.Spawning;
        
        Debug.Log("Spawning wave: " + _wave.name);

        for(int i = 0; i < _wave.count; i++)
        {
            SpawnZombie(_wave.zombie);
            yield return new WaitForSeconds(1f / _wave.rate);
        }

        // Set after the last spawn so that Update begins checking for remaining zombies.
        state = SpawnState.Waiting; 

        yield break;
    }
    //picks a random zombie from the zombies array
    void SpawnZombie(Transform _zombie)
    {

        //assign a random spawn point
        Transform _sp = spawnPoints[Random.Range(0, spawnPoints.Length)];
        Instantiate(zombieTypes[Random.Range(0, zombieTypes.Length)], _sp.transform.position, new Quaternion(0, 0, 0, 0));
    }

    public void PauseGame()
    {
        // Zero time scale means the game is already paused or won, so a repeated Escape does
        // nothing.
        if (Time.timeScale == 0)
        {
            return;
        }
        ml.enabled = false;
        pauseScreen.SetActive(true);
        Time.timeScale = 0;
        ml.lockCursor = false;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void ResumeGame()
    {
        pauseScreen.SetActive(false);
        ml.enabled = true;
        // Restores normal speed, which the countdowns and spawn delays depend on.
        Time.timeScale = 1;
        ml.lockCursor = true;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void Win()
    {
        // Marks the quest in the Dialogue System quest log as succeeded.
        QuestLog.SetQuestState("Play Zombie Shooter", QuestState.Success);
        ml.lockCursor = false;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        Debug.Log("You won!");
        winScreen.SetActive(true);
    }

    public void SwitchToBoardRoom()
    {
        SceneManager.LoadScene("Board Room");
    }

}
